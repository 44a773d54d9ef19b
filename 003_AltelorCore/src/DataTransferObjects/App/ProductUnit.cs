/*
 * Defines a unit by a code, compared without regard to letter case, and a quantity. The row
 * carries no product key; PurchaseReceiptLine refers to it by Oid.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ProductUnit : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string Code { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        #endregion

    }

}
