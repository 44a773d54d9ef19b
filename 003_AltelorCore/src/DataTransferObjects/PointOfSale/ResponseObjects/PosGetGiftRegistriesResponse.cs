/*
 * Returns a list of GiftRegistry objects, serialized under the member name GiftRegistries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetGiftRegistriesResponse
  {
    [DataMember]
    public List<GiftRegistry> GiftRegistries { get; set; }
  }
}
