/*
 * Records one supply against a gift registry line, together with the transaction, site and date
 * that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/GiftRegistryMovement")]
    public class GiftRegistryMovement
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public decimal Quantity { get; set; }
        [DataMember]
        public decimal Value { get; set; }
    }
}
