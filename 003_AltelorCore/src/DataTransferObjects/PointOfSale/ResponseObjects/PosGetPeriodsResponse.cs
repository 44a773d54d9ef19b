/*
 * Wraps a list of Period objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetPeriodsResponse
  {
    [DataMember]
    public List<Period> Periods { get; set; }
  }
}
