/*
 * Sends the header and a list of product Oid integers. A null list and an empty list stay distinct
 * when serialized.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public partial class PosRefreshQuantityOnHand
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public List<int> ProductOids { get; set; }
  }
}
