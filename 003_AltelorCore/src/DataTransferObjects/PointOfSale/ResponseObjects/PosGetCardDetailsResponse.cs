/*
 * Wraps a single CardDetail object as the body of a response.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetCardDetailsResponse
  {
    [DataMember]
    public CardDetail CardDetails { get; set; }
  }
}
