/*
 * Names the fourteen days of a two-week cycle, 0 to 13, with each week starting on Sunday. The
 * value modulo 7 matches System.DayOfWeek, and the value divided by 7 gives the week. For example,
 * SecondWednesday is 10: 10 % 7 = 3, which is Wednesday, and 10 / 7 = 1, the second week.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum DayOfFortnight
    {
        [Description("First Sunday")] FirstSunday,
        [Description("First Monday")] FirstMonday,
        [Description("First Tuesday")] FirstTuesday,
        [Description("First Wednesday")] FirstWednesday,
        [Description("First Thursday")] FirstThursday,
        [Description("First Friday")] FirstFriday,
        [Description("First Saturday")] FirstSaturday,
        [Description("Second Sunday")] SecondSunday,
        [Description("Second Monday")] SecondMonday,
        [Description("Second Tuesday")] SecondTuesday,
        [Description("Second Wednesday")] SecondWednesday,
        [Description("Second Thursday")] SecondThursday,
        [Description("Second Friday")] SecondFriday,
        [Description("Second Saturday")] SecondSaturday
    }
}
