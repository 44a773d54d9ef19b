/*
 * Sends the request header, a LayBy and a User as three independent members. Any of the three may
 * be null.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosFinaliseLayBy
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public LayBy LayBy { get; set; }

    [DataMember]
    public User User { get; set; }
  }
}
