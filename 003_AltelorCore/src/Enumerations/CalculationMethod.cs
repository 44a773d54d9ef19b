/*
 * Price calculation bases: FixedSell 0, CurrentCost 1, DiscountFromPriceLevel 2; FixedSell is the
 * default.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum CalculationMethod
    {
        [Description("Fixed Sell")] FixedSell,
        [Description("Current Cost")] CurrentCost,
        [Description("Discount From PriceLevel")] DiscountFromPriceLevel
    }
}
