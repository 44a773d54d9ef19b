/*
 * Returns a list of TransactionType objects. The list is null if it was never assigned by the
 * sender.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetTransactionTypesResponse
  {
    [DataMember]
    public List<TransactionType> TransactionTypes { get; set; }
  }
}
