/*
 * A contract price for one product, with optional product and replacement product keys and
 * quantity and value bounds.
 */
namespace Altelor.Core.Interface
{
    public interface IProductContract : IContractPrice
    {
        decimal MaximumQuantity { get; }

        decimal MaximumValue { get; }

        decimal MinimumQuantity { get; }

        decimal MinimumValue { get; }

        int? Product { get; }

        int? ReplacementProduct { get; }
    }
}
