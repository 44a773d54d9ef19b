/*
 * Identifies a product by a nullable ProductOid and a Barcode string. Either may be null, and
 * nothing here requires one of them to be set.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public partial class PosGetProductDetails
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public int? ProductOid { get; set; }

    [DataMember]
    public string Barcode { get; set; }
  }
}
