/*
 * Gives a supplier's default buy unit and a cost lookup for a quantity.
 */
namespace Altelor.Core.Interface
{
    public interface IProductSupplier
    {
        decimal DefaultBuyUnit { get; }

        decimal GetCurrentCostExTaxPerBuyUnit(decimal eachQuantity);
    }
}
