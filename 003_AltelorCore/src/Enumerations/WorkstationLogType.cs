/*
 * Names the kinds of workstation log entries, such as cash drawer openings, price changes and
 * two-step overrides; each carries a Description text for display.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum WorkstationLogType
    {
        [Description("Open Cash Drawer")]
        OpenCashDrawer,
        [Description("Price Change")]
        PriceChange,
        [Description("Refresh All Data")]
        RefreshAllData,
        [Description("2-Step Negative Sale Override")]
        TwoStepNegativeSaleOverride,
        [Description("2-Step Price Override")]
        TwoStepPriceOverride
    }
}
