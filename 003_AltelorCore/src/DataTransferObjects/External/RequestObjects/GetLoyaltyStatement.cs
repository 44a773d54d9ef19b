/*
 * Loyalty statement request that names a customer by WebID, with independent flags for including
 * transaction details and for covering all customers.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetLoyaltyStatement
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }

		[DataMember]
		public string WebID { get; set; }
		
		[DataMember]
		public bool IncludeTransactionDetails { get; set; }

		[DataMember]
		public bool AllCustomers { get; set; }
	}
}
