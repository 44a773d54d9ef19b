/*
 * Sends a voucher number, a day count, a reason text and an optional operator Oid. Days is a plain
 * Int32, so any value, including zero or a negative one, serializes unchanged.
 */
using System.Runtime.Serialization;
using System;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
  [DataContract]
  public class PosExtendGiftVoucher
  {
    [DataMember]
    public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public string VoucherNumber { get; set; }

    [DataMember]
    public Int32 Days { get; set; }

    [DataMember]
    public string ExtensionReason { get; set; }
    [DataMember]
    public int? OperatorOid { get; set; }
  }
}
