/*
 * Returns a list of PayinPayoutType objects. The list is null if it was never assigned by the
 * sender.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetPayinPayoutTypesResponse
  {
    [DataMember]
    public List<PayinPayoutType> PayinPayoutTypes { get; set; }
  }
}
