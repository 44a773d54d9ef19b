/*
 * Wraps a single ProductDetail object as the body of a response.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetProductDetailsResponse
  {
    [DataMember]
    public ProductDetail ProductDetails { get; set; }
  }
}
