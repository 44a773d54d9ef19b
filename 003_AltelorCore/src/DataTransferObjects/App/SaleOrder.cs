/*
 * Heads a sale order for one customer. It holds the transaction type code, date, number and
 * status, the customer key and id, and the customer's order reference. It also holds ordered value
 * and tax, contact, address and phone fields stored on the order itself, a workflow status name,
 * required-by and ship-after dates and the creating user's key. Its local key comes from the
 * database, while WorkstationOid and ServerOid are held beside it.
 */
using System;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class SaleOrder : ICompositeKey2, IKey {

        #region Constructors
        /// <summary>
        /// -1 marks the three keys as not yet assigned. Insert replaces Oid with the new row id but
        /// leaves WorkstationOid and ServerOid at -1 until code sets them.
        /// </summary>
        public SaleOrder() {
            Oid = -1;
            ServerOid = -1;
            WorkstationOid = -1;
        }

        #endregion

        #region Column Properties
        [DataMember]
        public string TransactionTypeCode { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }

        [DataMember]
        public TransactionStatus Status { get; set; }

        [DataMember]
        public int Customer { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string CustomerId { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string CustomerOrder { get; set; }

        [DataMember]
        public decimal ValueIncTaxOrdered { get; set; }

        [DataMember]
        public decimal TaxValueOrdered { get; set; }

        [DataMember]
        public string ContactName { get; set; }

        [DataMember]
        public string CustomerAddressStreet1 { get; set; }

        [DataMember]
        public string CustomerAddressStreet2 { get; set; }

        [DataMember]
        public string CustomerAddressStreet3 { get; set; }

        [DataMember]
        public string CustomerAddressStreet4 { get; set; }

        [DataMember]
        public string CustomerAddressSuburb { get; set; }

        [DataMember]
        public string CustomerAddressState { get; set; }

        [DataMember]
        public string CustomerAddressPostCode { get; set; }

        [DataMember]
        public string CustomerPhone { get; set; }

        [DataMember]
        public string CustomerFax { get; set; }

        [DataMember]
        public string WorkflowStatusName{ get; set; }

        [DataMember]
        public DateTime RequiredBy{ get; set; }

        [DataMember]
        public DateTime ShipAfter{ get; set; }

        [DataMember]
        public int CreatedBy{ get; set; }

        /// <summary>
        /// Ignore keeps this flag out of the local table while DataMember still sends it. A row
        /// read back from SQLite therefore always has IsDeleted false.
        /// </summary>
        [DataMember]
        [Ignore]
        public bool IsDeleted { get; set; }

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get ; set; }

        [DataMember]
        public int WorkstationOid { get ; set; }

        [DataMember]
        public int ServerOid { get ; set; }

        #endregion

    }

}
