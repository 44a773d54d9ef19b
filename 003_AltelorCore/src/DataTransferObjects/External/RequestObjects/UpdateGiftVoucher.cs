/*
 * Request to update a gift voucher: the voucher itself, a tender ID, a decimal value to deduct and
 * a reference number, sent with a header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class UpdateGiftVoucher
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public GiftVoucher GiftVoucher { get; set; }

        [DataMember]
        public string TenderID { get; set; }

        [DataMember]
        public decimal ValueDeduction { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }
    }
}
