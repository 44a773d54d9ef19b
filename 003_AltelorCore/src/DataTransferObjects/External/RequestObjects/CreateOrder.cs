/*
 * Request pairing the common RequestHeader with a single SaleOrder to be created.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class CreateOrder
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }

		[DataMember]
		public SaleOrder SaleOrder { get; set; }
	}
}
