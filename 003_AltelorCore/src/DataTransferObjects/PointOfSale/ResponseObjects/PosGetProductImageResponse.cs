/*
 * Wraps a single ProductImage object as the body of a response.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetProductImageResponse
  {
    [DataMember]
    public ProductImage ProductImage { get; set; }
  }
}
