/*
 * Priorities are valued by position, not severity. Trivial is 5, above Critical (3) and Urgent
 * (4), so the numbers do not rank them.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum MessagePriority
    {
        [Description("None")] None,
        [Description("Normal")] Normal,
        [Description("Minor")] Minor,
        [Description("Critical")] Critical,
        [Description("Urgent")] Urgent,
        [Description("Trivial")] Trivial
    }
}
