/*
 * Pairs the request header with one LayByPayment. Both members are null unless the sender sets
 * them.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosAddLayByPayment
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }
    [DataMember]
    public LayByPayment LayByPayment { get; set; }
  }
}
