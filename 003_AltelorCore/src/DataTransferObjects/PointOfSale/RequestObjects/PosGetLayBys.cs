/*
 * Sends a LastUpdated stamp and ExistingItems as a list of CompositeKey values rather than plain
 * ints. A list that is never assigned serializes as null.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosGetLayBys
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public DateTime LastUpdated { get; set; }

		[DataMember]
    public List<CompositeKey> ExistingItems { get; set; }
  }
}
