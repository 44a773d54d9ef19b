/*
 * Carries one line of a purchase order: product, quantities ordered, on order and received, price,
 * tax code, value and a line number. A PurchaseReceiptLine points back to a line like this through
 * a CompositeKey rather than holding the record.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/PurchaseOrderLine")]
    public class PurchaseOrderLine : ICompositeKey
    {
        public PurchaseOrderLine()
        {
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
        public int? ProductOid { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        /// <summary>
        /// Ordered, on-order and received quantities are three separate values, and nothing in this
        /// record keeps them in step.
        /// </summary>
        [DataMember]
        public decimal QuantityOrdered { get; set; }
        [DataMember]
        public decimal QuantityOnOrder { get; set; }
        [DataMember]
        public decimal QuantityReceived { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public int? TaxCodeOid { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
