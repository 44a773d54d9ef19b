/*
 * Data a purchase run draws on: product movements (0, default), products, or back orders.
 */
using System.ComponentModel;

namespace Altelor.Core.Enumerations
{
    public enum PurchaseRunSource
    {
        [Description("Product Movements")] ProductMovements,
        [Description("Products")] Products,
        [Description("Back Orders")] BackOrders
    }
}
