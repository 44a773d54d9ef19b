/*
 * Wraps a list of Product objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetProductsResponse
  {
    [DataMember]
    public List<Product> Products { get; set; }
  }
}
