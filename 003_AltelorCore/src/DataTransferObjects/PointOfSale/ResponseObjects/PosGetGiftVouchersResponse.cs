/*
 * Returns a list of GiftVoucher objects as the single member of the response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
  [DataContract]
  public class PosGetGiftVouchersResponse
  {
    [DataMember]
    public List<GiftVoucher> GiftVouchers { get; set; }
  }
}
