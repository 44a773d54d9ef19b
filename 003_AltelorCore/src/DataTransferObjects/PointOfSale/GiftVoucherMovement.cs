/*
 * Records one change in a gift voucher's value, keyed by a single Oid, together with the
 * transaction, site and date that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/GiftVoucherMovement")]
    public class GiftVoucherMovement
    {

        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        /// <summary>
        /// Unsigned, so transaction numbers run from 0 to 4,294,967,295 and can never be negative.
        /// </summary>
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public int SourceKey { get; set; }
        [DataMember]
        public decimal Value { get; set; }

    }
}
