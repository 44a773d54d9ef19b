/*
 * Reminder channels: None (0, default), calendar only, email or SMS.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum ScheduledEventReminderMethod
    {
        [Description("None")] None,
        [Description("Calendar Only")] Calendar,
        [Description("Email")] Email,
        [Description("SMS")] Sms
    }
}
