/*
 * Records one tender used within a lay-by or order payment. It holds the amount, change, rounding,
 * cash-out and surcharge, plus optional gift-voucher, EFT response and payee details. New
 * instances carry -1 keys until the server assigns them.
 */
using System;
using System.Runtime.Serialization;
using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/PayTender")]
    public class PayTender : ICompositeKey
    {
        public PayTender()
        {
            // -1 is used to indicate this object has not been added to the server
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }


        [DataMember]
        public int? TenderOid { get; set; }
        /// <summary>
        /// All amounts are decimal, so cent values such as 0.05 are held exactly rather than
        /// approximated.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public decimal Change { get; set; }
        [DataMember]
        public decimal Rounding { get; set; }
        [DataMember]
        public decimal CashOut { get; set; }
        /// <summary>
        /// The full voucher record travels alongside VoucherNumber, so a tender can name a voucher
        /// by number even when this is null.
        /// </summary>
        [DataMember]
        public GiftVoucher GiftVoucher { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string EftResponseCode { get; set; }
        [DataMember]
        public string EftResponseText { get; set; }
        [DataMember]
        public string EftReceipt { get; set; }
        [DataMember]
        public string PayeeName { get; set; }
        [DataMember]
        public string PaymentReference { get; set; }
        /// <summary>
        /// Null means no BSB was given. As a number, it keeps no separators or leading zeros.
        /// </summary>
        [DataMember]
        public int? BsbNumber { get; set; }
        [DataMember]
        public decimal Surcharge { get; set; }
    }
}
