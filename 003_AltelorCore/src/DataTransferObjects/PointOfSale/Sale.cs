/*
 * Carries one till transaction: its site, type, number, customer details, shift, operator, price
 * level, gift registry, notes, product lines and tenders. The three local ids start at -1, so a
 * sale built in code without ids does not read as id 0. The shift, customer Card and lines are
 * nested records that are written in full inside the sale.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Sale")]
    public class Sale : ICompositeKey, IShiftObject
    {
        public Sale()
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
        [DataMember]
        public TransactionType TransactionType { get; set; }
        /// <summary>
        /// This is a uint, so the transaction number can never be negative.
        /// </summary>
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string CustomerOrder { get; set; }
        [DataMember]
        public Card Customer { get; set; }
        [DataMember]
        public string ContactName { get; set; }
        [DataMember]
        public string CustomerPhone { get; set; }
        [DataMember]
        public string CustomerAddressStreet1 { get; set; }
        [DataMember]
        public string CustomerAddressStreet2 { get; set; }
        [DataMember]
        public string CustomerAddressStreet3 { get; set; }
        [DataMember]
        public string CustomerAddressStreet4 { get; set; }
        [DataMember]
        public Suburb CustomerAddressSuburb { get; set; }
        [DataMember]
        public Shift Shift { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public int? PriceLevelOid { get; set; }
        [DataMember]
        public GiftRegistry GiftRegistry { get; set; }
        /// <summary>
        /// This is a Sale inside a Sale. The contract has no IsReference, so the serializer writes
        /// the original sale by value, and a chain that leads back to this sale cannot be written.
        /// </summary>
        [DataMember]
        public Sale OriginalSale { get; set; }
        [DataMember]
        public bool Credit { get; set; }
        [DataMember]
        public Note InternalNote { get; set; }
        [DataMember]
        public Note ExternalNote { get; set; }
        /// <summary>
        /// Lines and Tenders stay null until set, because the constructor creates neither list.
        /// </summary>
        [DataMember]
        public List<ProductLine> Lines { get; set; }
        [DataMember]
        public List<PayTender> Tenders { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
