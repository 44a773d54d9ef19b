/*
 * Carries a purchase order for a site: supplier, operator, order and due dates, notes, back-order
 * and received flags, and its PurchaseOrderLine records. PurchaseReceipt embeds a whole
 * PurchaseOrder, so every member here travels inside each receipt that holds it.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/PurchaseOrder")]
    public class PurchaseOrder : ICompositeKey
    {
        /// <summary>
        /// Sets the three local ids to -1, so an order made in code without ids carries -1 rather
        /// than 0.
        /// </summary>
        public PurchaseOrder()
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
        public DateTime Date { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        /// <summary>
        /// DataMember gives no Name, so the wire name is the property name as spelled, and renaming
        /// the property changes the contract.
        /// </summary>
        [DataMember]
        public uint TrasactionNumber { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// This list is null until set, because the constructor does not create it.
        /// </summary>
        [DataMember]
        public List<PurchaseOrderLine> Lines { get; set; }
        [DataMember]
        public bool AllowBackOrder { get; set; }
        [DataMember]
        public bool Received { get; set; }
        [DataMember]
        public DateTime DateDue { get; set; }
    }
}
