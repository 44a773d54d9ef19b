/*
 * Rules for sizing a purchase run: average weekly sales, min/max, minimum or maximum, each with or
 * without back orders, or back orders alone.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    /// <summary>
    /// Values follow position, so including/excluding pairs are not adjacent. AverageWeeklySales is
    /// 0 and 4, MinMax is 1 and 5, and Minimum and Maximum sit at 6–7 and 8–9. New rules belong at
    /// the end.
    /// </summary>
    public enum PurchaseRunType
    {
        [Description("Average Weekly Sales (Including Backorders)")] AverageWeeklySalesIncludingBackorders,
        [Description("Min/Max (Including Backorders)")] MinMaxIncludingBackorders,
        [Description("Back Orders Only")] BackOrdersOnly,
        [Description("Unordered Back Orders Only")] UnorderedBackOrdersOnly,
        [Description("Average Weekly Sales (Excluding Backorders)")] AverageWeeklySalesExcludingBackorders,
        [Description("Min/Max (Excluding Backorders)")] MinMaxExcludingBackorders,
        [Description("Minimum (Including Backorders)")] MinIncludingBackorders,
        [Description("Minimum (Excluding Backorders)")] MinExcludingBackorders,
        [Description("Maximum (Including Backorders)")] MaxIncludingBackorders,
        [Description("Maximum (Excluding Backorders)")] MaxExcludingBackorders
    }
}
