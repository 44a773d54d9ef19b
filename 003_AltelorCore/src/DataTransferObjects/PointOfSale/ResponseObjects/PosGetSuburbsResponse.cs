/*
 * Wraps a list of Suburb objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetSuburbsResponse
  {
    [DataMember]
    public List<Suburb> Suburbs { get; set; }
  }
}
