/*
 * Returns a list of Contract objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetContractsResponse
  {
    [DataMember]
    public List<Contract> Contracts { get; set; }
  }
}
