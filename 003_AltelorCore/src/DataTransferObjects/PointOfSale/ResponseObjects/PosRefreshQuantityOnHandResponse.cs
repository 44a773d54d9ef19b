/*
 * Returns a list of Product objects, the same element type that PosGetProductsResponse uses.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosRefreshQuantityOnHandResponse
  {
    [DataMember]
    public List<Product> Products { get; set; }
  }
}
