/*
 * Asks for sites with a LastUpdated stamp. A LastUpdated that is never assigned is
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public partial class PosGetSites
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public DateTime LastUpdated { get; set; }
  }
}
