/*
 * Identifies the stocktake only by a CompositeKey rather than a full object, and sends it
 * alongside the header and a User.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosCancelStocktake
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public CompositeKey Key { get; set; }

    [DataMember]
    public User User { get; set; }
  }
}
