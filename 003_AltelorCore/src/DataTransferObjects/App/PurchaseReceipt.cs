/*
 * Heads a stock receipt from a supplier at one site, with its date, number, transaction and
 * put-away status and an optional picker. Its lines travel with it over the wire in Lines but are
 * not stored in this table. Locally they are PurchaseReceiptLine rows pointing back through
 * PurchaseReceiptOid.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class PurchaseReceipt : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public uint TransactionNumber { get; set; }

        [DataMember]
        public TransactionStatus Status { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string SupplierID { get; set; }

        [Column("Site")]
        [DataMember(Name="Site")]
        public int SiteOid { get; set; }

        /// <summary>
        /// Nullable, so a receipt with no picker stores NULL rather than a key.
        /// </summary>
        [Column("Picker")]
        [DataMember(Name="Picker")]
        public int? PickerOid { get; set; }

        [DataMember]
        public PutAwayStatus PutAwayStatus { get; set; }

        [DataMember]
        [Ignore]
        public List<PurchaseReceiptLine> Lines { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Site Site { get; set; }

        [Ignore]
        public User Picker { get; set; }

        #endregion


        #region Derived Properties

        #endregion

    }

}
