/*
 * Records a gift voucher with its Value and current Balance, issue date, site, expiry date and
 * status, and holds no logic tying these together.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class GiftVoucher
    {
        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string VoucherNumber { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string SiteID { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public decimal Balance { get; set; }

        /// <summary>
        /// Not nullable, so a voucher with no expiry set reads DateTime.MinValue, which is no later
        /// than any issue Date.
        /// </summary>
        [DataMember]
        public DateTime ExpiryDate { get; set; }

        [DataMember]
        public string Status { get; set; }
    }
}
