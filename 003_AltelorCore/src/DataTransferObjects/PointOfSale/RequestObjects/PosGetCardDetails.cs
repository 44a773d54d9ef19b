/*
 * Asks for a card by its CardID string. IncludeCardMovementHistory is a plain bool, so it is false
 * whenever the sender leaves it out.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosGetCardDetails
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public string CardID { get; set; }

    [DataMember]
    public bool IncludeCardMovementHistory { get; set; }
  }
}
