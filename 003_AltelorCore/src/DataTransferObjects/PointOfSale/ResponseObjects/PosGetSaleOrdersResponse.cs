/*
 * Returns Order objects under the member name SaleOrders, which is the name written on the wire.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetSaleOrdersResponse
  {
    [DataMember]
    public List<Order> SaleOrders { get; set; }
  }
}
