/*
 * Links a product to a price level and holds fixed ex and inc tax prices, a cost markup, an
 * optional discount and discount level, a price break and an optional CalculationMethod.
 */
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface IProductPriceLevel
    {
        CalculationMethod? CalculationMethod { get; }

        decimal FixedPriceExTax { get; }

        decimal FixedPriceIncTax { get; }

        decimal MarkupFromCost { get; }

        int Oid { get; }

        IPriceLevel PriceLevel { get; }

        IPriceLevel DiscountForPriceLevel { get; }

        double? DiscountPercent { get; }

        IProduct Product { get; }

        decimal SellPriceBreak { get; }
    }
}
