/*
 * Recurrence options: None (0, default), Manual, or automatic in unposted or posted form.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum RecurrenceType
    {
        [Description("None")] None,
        [Description("Manual")] Manual,
        [Description("Automatic (Unposted)")] AutomaticUnposted,
        [Description("Automatic (Posted)")] AutomaticPosted
    }
}
