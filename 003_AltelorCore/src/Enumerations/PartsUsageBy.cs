/*
 * Tracks parts usage by Machine (0, default) or by Meter.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum PartsUsageBy
    {
        [Description("Machine")] Machine,
        [Description("Meter")] Meter
    }
}
