/*
 * Holds four explicitly numbered modes, 0 to 3, for clearing received or prepared stock, as the
 * summary below describes.
 */
namespace Altelor.Core.Portable.Enumerations
{
    /// <summary>
    /// This is used to determine the correct behaviour when supplier is receiving against either
    /// received or prepared stock. I.e. When "Clear All", or "Clear Selected" is hit.
    /// </summary>
    public enum ClearStockMode
    {
        // ReSharper disable InconsistentNaming
        FinalStocktake = 0,
        Immediately = 1,
        Adhoc = 2,
        Snapshot = 3
        // ReSharper restore InconsistentNaming
    }
}
