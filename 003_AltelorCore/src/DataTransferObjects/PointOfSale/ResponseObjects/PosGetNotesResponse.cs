/*
 * Wraps a list of Note objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetNotesResponse
  {
    [DataMember]
    public List<Note> Notes { get; set; }
  }
}
