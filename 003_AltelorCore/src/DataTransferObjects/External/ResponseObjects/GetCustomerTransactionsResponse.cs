/*
 * Response listing customer transactions as OpenItem objects, with a TransactionCount held
 * separately from the list's own length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetCustomerTransactionsResponse
	{
		[DataMember]
		public uint TransactionCount { get; set; }

		[DataMember]
		public List<OpenItem> Transactions { get; set; }
	}
}
