/*
 * Sends the request header, a PurchaseReceipt and a User as three independent members. Any of the
 * three may be null.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosFinalisePurchaseReceipt
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public PurchaseReceipt PurchaseReceipt { get; set; }

    [DataMember]
    public User User { get; set; }
  }
}
