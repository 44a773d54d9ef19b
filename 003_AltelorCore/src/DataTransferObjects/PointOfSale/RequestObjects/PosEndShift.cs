/*
 * Sends the request header and a Shift. Unlike PosCashCount, it has no User member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosEndShift
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public Shift Shift { get; set; }
  }
}
