/*
 * Batch request carrying one RequestHeader for a whole list of SaleOrder objects, rather than one
 * header per order.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class CreateOrders
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }		

		[DataMember]
		public List<SaleOrder> SaleOrders { get; set; }
	}
}
