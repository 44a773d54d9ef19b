/*
 * Stocktake modes from None (0) to LocationOnly (6), then the mobile Snapshot and ClearStock_System modes.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum StocktakeMode
    {
        /// <summary>
        /// Browsable(false) on None and the two POS modes hides them from components that honour
        /// it, such as a property grid, so only the four Windows modes show.
        /// </summary>
        [Browsable(false)] None,
        [Browsable(false)] [Description("Full (POS)")] PointOfSaleFull,
        [Browsable(false)] [Description("Preset (POS)")] PointOfSalePreset,
        [Description("Full (Windows)")] WindowsFull,
        [Description("Partial (Windows)")] WindowsPartial,
        [Description("Ad-Hoc (Windows)")] WindowsAdHoc,
        [Description("Location Only (Windows)")] LocationOnly,
        Snapshot,
        ClearStock_System
    }
}
