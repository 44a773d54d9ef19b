/*
 * Sends a SiteID string next to the header, which has its own separate SiteID member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosEndStocktake
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public string SiteID { get; set; }
  }
}
