/*
 * One product line of a service order, with the same members as SaleOrderLine. The quantities and
 * price are nullable so an absent value stays null, while UnitTax and ProductUnitQuantity read as
 * zero.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    /// <summary>
    /// Marked [Serializable] rather than [DataContract], unlike SaleOrderLine, so
    /// DataContractSerializer handles it under the serializable-type model, which works from the
    /// type's fields.
    /// </summary>
    [Serializable]
    public class ServiceOrderLine
    {
        #region Properties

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
