/*
 * Returns a list of SystemReference objects. The list is null if it was never assigned by the
 * sender.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetSystemReferencesResponse
  {
    [DataMember]
    public List<SystemReference> SystemReferences { get; set; }
  }
}
