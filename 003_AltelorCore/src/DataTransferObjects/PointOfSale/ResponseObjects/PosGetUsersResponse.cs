/*
 * Wraps a list of User objects as one serializable response body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetUsersResponse
  {
    [DataMember]
    public List<User> Users { get; set; }
  }
}
