/*
 * Identifies the stocktake line only through the free-form Data string, with no typed key member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosDeleteStocktakeLine
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public string Data { get; set; }
  }
}
