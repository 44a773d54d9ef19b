/*
 * Names three ways of treating a weekend, each with a readable Description text for display.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum WeekendHandling
    {
        [Description("On Weekend")]
        OnWeekend,
        [Description("Before Weekend")]
        BeforeWeekend,
        [Description("After Weekend")]
        AfterWeekend
    }
}
