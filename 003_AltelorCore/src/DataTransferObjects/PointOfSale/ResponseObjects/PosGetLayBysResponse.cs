/*
 * Wraps a list of LayBy objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetLayBysResponse
  {
    [DataMember]
    public List<LayBy> LayBys { get; set; }
  }
}
