/*
 * Sends a single int CategoryNumber, which reads as 0 when the sender omits it.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public partial class PosGetProducts
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public int CategoryNumber { get; set; }
  }
}
