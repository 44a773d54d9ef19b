/*
 * Pairs the request header with one Card. Both members are null unless the sender sets them.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosCreateUpdateCard
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public Card Card { get; set; }
  }
}
