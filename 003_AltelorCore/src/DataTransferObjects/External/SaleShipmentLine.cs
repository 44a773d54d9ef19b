/*
 * One shipped product line. Product, unit code and shipped quantity are required; price is
 * nullable, and tax, notes and machine are optional.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class SaleShipmentLine
    {
        #region Properties

        [DataMember(IsRequired = true)]
        public string ProductID { get; set; }

        [DataMember(IsRequired = true)]
        public string ProductUnitCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal UnitQuantityShipped { get; set; }

        [DataMember(IsRequired = false)]
        public decimal? UnitPriceExTax { get; set; }

        [DataMember(IsRequired = false)]
        public string TaxCode { get; set; }

        /// <summary>
        /// Not nullable, so an omitted tax reads as zero, while an omitted UnitPriceExTax reads as
        /// null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public decimal UnitTax { get; set; }

        [DataMember(IsRequired = false)]
        public string Notes { get; set; }

        [DataMember(IsRequired = false)]
        public string MachineID { get; set; }

        #endregion
    }
}
