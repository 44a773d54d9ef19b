/*
 * Marks a stock transfer as new stock (0) or replenishment stock (1).
 */
namespace Altelor.Core.Portable.Enumerations
{
    // ReSharper disable once InconsistentNaming
    public enum StockTransferType
    {
        NewStock,
        ReplenishmentStock
    }
}
