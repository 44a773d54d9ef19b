/*
 * Describes a sale line as pricing code reads it: the product, the each quantity, the product
 * unit, the tax code, the price type and both unit prices. It matches IBuyPriceLine but has no
 * supplier record and adds IgnoreContract, which lets the line's own price take precedence. Every
 * member is read-only.
 */
using System.Linq;
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface ISellPriceLine
    {
        decimal EachQuantity { get; }

        /// <summary>
        /// Defines how <see cref="UnitPriceIncTax"/> and <see cref="UnitPriceExTax"/> are calculated
        /// </summary>
        PriceType PriceType { get; }

        IProduct Product { get; }

        /// <summary>
        /// Will calculate contract based on the product replacement
        /// </summary>
        bool ProductReplaced { get; }

        decimal ProductUnit { get; }

        ITaxCode TaxCode { get; }

        /// <summary>
        /// This will be the price used to calculate <see cref="ExtAmountExTax"/>
        /// </summary>
        decimal UnitPriceExTax { get; }

        /// <summary>
        /// This will be the price used to calculate <see cref="ExtAmountIncTax"/>
        /// </summary>
        decimal UnitPriceIncTax { get; }

        /// <summary>
        /// If this is true, the overridden price should come from the sale order line
        /// even if a contract exists.
        /// </summary>
        bool IgnoreContract { get; }
    }
}
