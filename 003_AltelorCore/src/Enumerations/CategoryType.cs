/*
 * Splits categories into stock-controlled (0, default) and non-stock-controlled products.
 */
namespace Altelor.Core.Enumerations
{
    public enum CategoryType
    {
        StockControlProducts,
        NonStockControlProducts
    }
}
