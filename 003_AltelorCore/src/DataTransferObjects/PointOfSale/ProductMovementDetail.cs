/*
 * One movement of a product in a card's or product's history: the transaction, its date, and the
 * quantity and value moved.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/ProductMovementDetail")]
    public class ProductMovementDetail
    {
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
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
