/*
 * Budget value kinds; each member's Description attribute holds a longer name.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum BudgetValueType
    {
        [Description("DollarAmountValue")] Value,
        [Description("GrossProfitPercentageValue")] GP
    }
}
