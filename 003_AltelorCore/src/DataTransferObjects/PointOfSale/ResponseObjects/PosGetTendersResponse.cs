/*
 * Wraps a list of Tender objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetTendersResponse
  {
    [DataMember]
    public List<Tender> Tenders { get; set; }
  }
}
