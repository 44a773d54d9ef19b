/*
 * Lists the kinds of workstation, each with a Description text for display; the trailing comma
 * after Web adds no member.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum WorkstationType
    {
        // ReSharper disable once InconsistentNaming
        [Description("Windows")]
        Windows,
        [Description("Point of Sale")]
        PointOfSale,
        [Description("App")]
        App,
        [Description("Other")]
        Other,
        [Description("Web")]
        Web,
    }
}
