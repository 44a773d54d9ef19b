/*
 * Sends the request header, a Transfer with its Lines, and a User as three independent members.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosFinaliseTransferIn
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public Transfer Transfer { get; set; }

    [DataMember]
    public User User { get; set; }
  }
}
