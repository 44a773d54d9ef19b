/*
 * Sale runs happen once (0, default) or recur, manually (1) or automatically (2).
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum SaleRunType
    {
        [Description("Once Off")] OnceOff,
        [Description("Recurring (Manual)")] RecurringManual,
        [Description("Recurring (Automatic)")] RecurringAutomatic
    }
}
