/*
 * FixedSell (1) and CurrentCost (2) follow None (0), so these numbers differ from
 * CalculationMethod's.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum OverrideCalculationMethod
    {
        [Description("None")] None,
        [Description("Fixed Sell")] FixedSell,
        [Description("Current Cost")] CurrentCost
    }
}
