/*
 * Wraps a list of Card objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetCardsResponse
  {
    [DataMember]
    public List<Card> Cards { get; set; }
  }
}
