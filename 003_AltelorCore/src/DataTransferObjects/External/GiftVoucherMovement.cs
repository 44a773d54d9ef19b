/*
 * One movement on a gift voucher: decimal value, reference and transaction numbers, transaction
 * type, site code and date, with the date held as a string rather than a DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class GiftVoucherMovement
    {
        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }

        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public string SiteCode { get; set; }

        [DataMember]
        public string Date { get; set; }
    }
}
