/*
 * Describes a pricing contract. It takes its price rule from IContractPrice and says whether it
 * covers all customers, products or suppliers. It holds cards, per-category and per-product
 * entries, and minimum and maximum quantity and value thresholds, both single and combined. Only
 * ThresholdValueType can be set.
 */
using System.Collections.Generic;
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface IContract : IContractPrice
    {
        bool AllCustomers { get; }

        bool AllProducts { get; }

        bool AllSuppliers { get; }

        IList<ICard> Cards { get; }

        IList<ICategoryContract> CategoryContracts { get; }

        ManualDiscountFilter ManualDiscountFilter { get; }

        decimal MaximumCombinedQuantity { get; }

        decimal MaximumCombinedValue { get; }

        decimal MaximumQuantity { get; }

        decimal MaximumValue { get; }

        decimal MinimumCombinedQuantity { get; }

        decimal MinimumCombinedValue { get; }

        decimal MinimumQuantity { get; }

        decimal MinimumValue { get; }

        int Oid { get; }

        IList<IProductContract> ProductContracts { get; }

        ThresholdValueType ThresholdValueType { get; set; }
    }
}
