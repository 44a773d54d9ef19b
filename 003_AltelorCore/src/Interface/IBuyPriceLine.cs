/*
 * Describes a purchase line as pricing code reads it: the product and its supplier record, the tax
 * code, the price type, both unit prices, the product unit and the each quantity. Every member is
 * read-only, so price calculation reads these values and cannot change the line through this
 * interface.
 */
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface IBuyPriceLine
    {
        IProduct Product { get; }

        ITaxCode TaxCode { get; }

        /// <summary>
        /// Defines how <see cref="UnitPriceIncTax"/> and <see cref="UnitPriceExTax"/> are calculated
        /// </summary>
        PriceType PriceType { get; }

        /// <summary>
        /// Will calculate contract based on the product replacement
        /// </summary>
        bool ProductReplaced { get; }

        /// <summary>
        /// This will be the price used to calculate <see cref="ExtAmountIncTax"/>
        /// </summary>
        decimal UnitPriceIncTax { get; }

        /// <summary>
        /// This will be the price used to calculate <see cref="ExtAmountExTax"/>
        /// </summary>
        decimal UnitPriceExTax { get; }

        decimal ProductUnit { get; }

        decimal EachQuantity { get; }

        IProductSupplier ProductSupplier { get; }
    }
}
