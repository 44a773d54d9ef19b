/*
 * Wraps a list of Region objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetRegionsResponse
  {
    [DataMember]
    public List<Region> Regions { get; set; }
  }
}
