/*
 * Returns a list of Transfer objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetTransfersResponse
  {
    [DataMember]
    public List<Transfer> Transfers { get; set; }
  }
}
