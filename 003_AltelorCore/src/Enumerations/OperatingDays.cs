/*
 * Trading week options. MondaySunday (1) is shown as 7 Days and sits before MondaySaturday (2).
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum OperatingDays
    {
        [Description("Monday to Friday")] MondayFriday,
        [Description("7 Days")] MondaySunday,
        [Description("Monday to Saturday")] MondaySaturday
    }
}
