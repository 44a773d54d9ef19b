/*
 * Exposes what pricing needs from a product: its key, category, each cost, sell unit, sell tax
 * code and primary supplier. It also says whether sell price discounts are allowed and holds its
 * per-level prices.
 */
using System.Collections.Generic;
using Altelor.Core.Enumerations;

namespace Altelor.Core.Interface
{
    public interface IProduct
    {
        bool AllowSellPriceDiscounts { get; }

        ICategory Category { get; }

        decimal EachCost { get; }

        int Oid { get; }

        IEnumerable<IProductPriceLevel> ProductPriceLevels { get; }

        decimal SellUnit { get; }

        ITaxCode TaxCodeSell { get; }

        IProductSupplier PrimaryProductSupplier { get; }
    }
}
