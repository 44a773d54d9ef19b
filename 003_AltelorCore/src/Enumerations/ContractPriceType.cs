/*
 * Ways a contract line sets a price: discounts, markups, gross profit, fixed retail, quantity
 * minimums, disabling or replacing a product, or matching a competitor.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    /// <summary>
    /// Values follow position, 0 to 12, and related options are not adjacent. SpecificRetailInc is
    /// 3 and SpecificRetailEx is 9; QuantityMinimumOptional is 5 and QuantityMinimumRequired is 12.
    /// New options therefore belong at the end.
    /// </summary>
    public enum ContractPriceType
    {
        [Description("Discount From Sell (Percentage)")] DiscountFromSellPercent,
        [Description("Markup From Cost")] MarkupFromCost,
        [Description("Price Level")] PriceLevel,
        [Description("Specific Retail (Inc)")] SpecificRetailInc,
        [Description("Discount From Sell (Value)")] DiscountFromSellValue,
        [Description("Quantity Minimum (Optional)")] QuantityMinimumOptional,
        [Description("Product Disabled")] ProductDisabled,
        [Description("GP From Cost (Cost Price 1)")] GrossProfitFromCostPrice1Cost,
        [Description("Replace")] Replace,
        [Description("Specific Retail (Ex)")] SpecificRetailEx,
        [Description("GP From Cost (FIFO)")] GrossProfitFromFifoCost,
        [Description("Match Competitor")] MatchCompetitor,
        [Description("Quantity Minimum (Required)")] QuantityMinimumRequired
    }
}
