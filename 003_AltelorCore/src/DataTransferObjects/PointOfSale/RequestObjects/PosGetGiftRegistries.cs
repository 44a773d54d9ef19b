/*
 * Sends a LastUpdated stamp and ExistingItems, a list of integers. PosGetLayBys uses CompositeKey
 * values for its ExistingItems instead. A list that is never assigned serializes as null.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosGetGiftRegistries
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public DateTime LastUpdated { get; set; }
		[DataMember]
		public List<int> ExistingItems { get; set; }
  }
}
