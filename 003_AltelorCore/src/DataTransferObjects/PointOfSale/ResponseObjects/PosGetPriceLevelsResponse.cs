/*
 * Returns a list of PriceLevel objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetPriceLevelsResponse
  {
    [DataMember]
    public List<PriceLevel> PriceLevels { get; set; }
  }
}
