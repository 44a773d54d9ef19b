/*
 * Carries one received product line: product, quantity received, a variance reason and a line
 * number, plus the three local ids that the constructor sets to -1.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/PurchaseReceiptLine")]
    public class PurchaseReceiptLine : ICompositeKey
    {
        public PurchaseReceiptLine()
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
        [DataMember]
        public decimal QuantityReceived { get; set; }
        [DataMember]
        public string VarianceReason { get; set; }
        /// <summary>
        /// Refers to the ordered line by a CompositeKey value instead of embedding the
        /// PurchaseOrderLine, so that line's own quantities and price are not sent with it.
        /// </summary>
        [DataMember]
        public CompositeKey PurchaseOrderLine { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
    }
}
