/*
 * Sends the request header, an Order and a User as three independent members. Any of the three may
 * be null.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosCompleteOrder
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public Order Order { get; set; }

    [DataMember]
    public User User { get; set; }
  }
}
