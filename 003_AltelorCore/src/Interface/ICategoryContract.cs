/*
 * Adds a category key and minimum and maximum quantity and value bounds to a contract price.
 */
namespace Altelor.Core.Interface
{
    public interface ICategoryContract : IContractPrice
    {
        int Category { get; }

        decimal MaximumQuantity { get; }

        decimal MaximumValue { get; }

        decimal MinimumQuantity { get; }

        decimal MinimumValue { get; }
    }
}
