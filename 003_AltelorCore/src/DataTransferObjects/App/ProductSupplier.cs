/*
 * Describes one supplier of a product: the supplier's id and name, the buy, ship and order unit
 * codes, the minimum order quantity, the supplier's own product id, a cost price and whether this
 * supplier is the primary one. Text columns use NOCASE collation, so SQLite compares them folding
 * ASCII letter case; a supplier id of "abc" matches "ABC".
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ProductSupplier : IKey {

        #region Column Properties

        [PrimaryKey, Unique]
        [DataMember]
        public int Oid { get; set; }

        [Indexed]
        [Column("Product")]
        [DataMember(Name = "Product")]
        public int ProductOid { get; set; }

        [Collation("NOCASE")]
        [DataMember]
        public string SupplierId { get; set; }

        [Collation("NOCASE")]
        [DataMember]
        public string SupplierName { get; set; }

        [Collation("NOCASE")]
        [DataMember]
        public string DefaultBuyUnitCode { get; set; }

        [Collation("NOCASE")]
        [DataMember]
        public string BuyShipUnitCode { get; set; }

        [Collation("NOCASE")]
        [DataMember]
        public string DefaultOrderUnitCode { get; set; }

        [DataMember]
        public decimal MinimumOrderQuantity { get; set; }

        /// <summary>
        /// The table itself does not hold IsPrimary to a single row per product.
        /// </summary>
        [DataMember]
        public bool IsPrimary { get; set; }

        [Collation("NOCASE")]
        [DataMember]
        public string SupplierProductID { get; set; }

        [DataMember]
        public decimal CostPrice1 { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Product Product { get; set; }

        #endregion

    }

}
