/*
 * Wraps a list of Sale objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetSalesResponse
  {
    [DataMember]
    public List<Sale> Sales { get; set; }
  }
}
