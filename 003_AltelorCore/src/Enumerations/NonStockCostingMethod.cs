/*
 * How non-stock items are costed: None (0, default), product-supplier cost, percent of value ex,
 * or manual entry.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum NonStockCostingMethod
    {
        [Description("None")] None,
        [Description("Product-Supplier Cost")] ProductSupplierCost,
        [Description("Percent of Value Ex")] PercentOfValueEx,
        [Description("Manual Entry")] ManualEntry
    }
}
