/*
 * One requested product line of a sale order. Only ProductID is required, and the quantities and
 * price are nullable, so an absent value stays null.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class SaleOrderLine
    {
        #region Properties

        /// <summary>
        /// IsRequired = true: reading a line without this element throws a SerializationException.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ProductID { get; set; }

        [DataMember(IsRequired = false)]
        public string ProductUnitCode { get; set; }

        [DataMember(IsRequired = false)]
        public decimal? UnitQuantityOrdered { get; set; }

        [DataMember(IsRequired = false)]
        public decimal? UnitPriceExTax { get; set; }

        [DataMember(IsRequired = false)]
        public string TaxCode { get; set; }

        /// <summary>
        /// Not nullable, unlike UnitPriceExTax, so an omitted tax reads as zero and cannot be told
        /// apart from a real zero.
        /// </summary>
        [DataMember(IsRequired = false)]
        public decimal UnitTax { get; set; }

        [DataMember(IsRequired = false)]
        public string Notes { get; set; }

        [DataMember(IsRequired = false)]
        public string ProductName { get; set; }

        [DataMember(IsRequired = false)]
        public int ProductUnitQuantity { get; set; }

        [DataMember(IsRequired = false)]
        public string AlternateProductID { get; set; }

        [DataMember(IsRequired = false)]
        public string Barcode { get; set; }

        [DataMember(IsRequired = false)]
        public decimal? UnitQuantityShipped { get; set; }

        #endregion
    }
}
