/*
 * Returns a list of CardType objects. The list is null if it was never assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetCardTypesResponse
  {
    [DataMember]
    public List<CardType> CardTypes { get; set; }
  }
}
