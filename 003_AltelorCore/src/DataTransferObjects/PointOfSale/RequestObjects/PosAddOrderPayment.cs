/*
 * Pairs the request header with one OrderPayment. Both members are null unless the sender sets
 * them.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosAddOrderPayment
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }
    [DataMember]
    public OrderPayment OrderPayment { get; set; }
  }
}
