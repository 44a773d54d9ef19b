/*
 * Markup bases by position: FixedSell 0, CurrentCost 1, LastCost 2.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum MarkupBasis
    {
        [Description("Fixed Sell")] FixedSell,
        [Description("CurrentCost")] CurrentCost,
        [Description("Last Cost")] LastCost
    }
}
