/*
 * Holds one product line of a sale order. SaleOrder and Product hold plain integer keys with no
 * index and no column renaming, and the product id and name are stored alongside them. The line
 * carries ordered, allocated and back-ordered quantities in the unit named by ProductUnitCode. It
 * also carries a discount percent, unit price and tax, and the line's ordered value and tax.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
{
    [Serializable()]
    [DataContract]
    public class SaleOrderLine : IKey
    {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public int SaleOrder { get; set; }

        [DataMember]
        public int Product { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string ProductID { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string ProductName { get; set; }

        [DataMember]
        public decimal UnitQuantityOrdered { get; set; }

        [DataMember]
        public decimal UnitQuantityAllocated { get; set; }

        [DataMember]
        public decimal UnitQuantityBackOrdered { get; set; }

        [DataMember]
        public string ProductUnitCode { get; set; }

        [DataMember]
        public decimal DiscountPercent { get; set; }

        [DataMember]
        public decimal UnitPriceIncTax { get; set; }

        [DataMember]
        public decimal UnitTax { get; set; }

        [DataMember]
        public decimal ValueIncTaxOrdered { get; set; }

        [DataMember]
        public decimal TaxValueOrdered { get; set; }

        [DataMember]
        public string SupplyType { get; set; }

        /// <summary>
        /// Nullable, so a line with no backorder due date stores and serializes null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? BackorderDateDue { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }



        #endregion

    }

}
