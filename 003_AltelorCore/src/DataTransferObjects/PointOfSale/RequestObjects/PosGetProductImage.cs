/*
 * Identifies the product by a non-nullable Int32 ProductOid, which reads as 0 when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public partial class PosGetProductImage
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public Int32 ProductOid { get; set; }
  }
}
