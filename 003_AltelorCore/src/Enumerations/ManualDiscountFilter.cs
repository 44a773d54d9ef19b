/*
 * Manual discount product filters. The descriptions differ from the names:
 * AllowSellPriceDiscountsOnly shows as Discountable Products Only.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum ManualDiscountFilter
    {
        [Description("None")] None,
        [Description("Discountable Products Only")] AllowSellPriceDiscountsOnly,
        [Description("Non-Discountable Products Only")] DontAllowSellPriceDiscountsOnly
    }
}
