/*
 * Wraps a list of Site objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetSitesResponse
  {
    [DataMember]
    public List<Site> Sites { get; set; }
  }
}
