/*
 * Sends the request header, a Shift and a User. The User member is what sets it apart from
 * PosEndShift.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosCashCount
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public Shift Shift { get; set; }

    [DataMember]
    public User User { get; set; }
  }
}
