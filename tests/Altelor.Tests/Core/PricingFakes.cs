// The pricing interfaces as a point-of-sale caller implements them.
using System.Collections.Generic;
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;

namespace Altelor.Tests.Core
{
    /// <summary>
    /// A price level. NextPriceLevel links levels into the cascade that the sell price helpers
    /// follow, and Default marks the level used when nothing else is found.
    /// </summary>
    class Level : IPriceLevel
    {
        public bool CompetitorPrice { get; set; }
        public bool Default { get; set; }
        public IPriceLevel DiscountForPriceLevel { get; set; }
        public double DiscountPercent { get; set; }
        public IPriceLevel NextPriceLevel { get; set; }
        public int Oid { get; set; }
    }

    /// <summary>
    /// Value is the tax percentage: 10 turns 10 ex tax into 11 inc tax in the tests.
    /// </summary>
    class Tax : ITaxCode { public int Oid { get; set; } public decimal Value { get; set; } }

    class Cat : ICategory { public CategoryType CategoryType { get; set; } public int Oid { get; set; } }

    class Prod : IProduct
    {
        /// <summary>
        /// Defaults to true; discount-type contracts fail validation for a product where this is
        /// false.
        /// </summary>
        public bool AllowSellPriceDiscounts { get; set; } = true;
        public ICategory Category { get; set; }
        public decimal EachCost { get; set; }
        public int Oid { get; set; }
        /// <summary>
        /// ProductPriceLevels exposes this same list, so entries added after construction are seen
        /// by the pricing code.
        /// </summary>
        public List<PPL> Levels { get; } = new List<PPL>();
        public IEnumerable<IProductPriceLevel> ProductPriceLevels => Levels;
        public decimal SellUnit { get; set; } = 1;
        public ITaxCode TaxCodeSell { get; set; }
        public IProductSupplier PrimaryProductSupplier { get; set; }

        /// <summary>
        /// Appends one fixed-price entry for the level and returns the product so calls can chain.
        /// Entries keep the order of the calls, which tests rely on when they index Levels.
        /// </summary>
        public Prod At(Level level, decimal inc, decimal ex = 0, decimal priceBreak = 0)
        {
            Levels.Add(new PPL { Product = this, PriceLevel = level, FixedPriceIncTax = inc, FixedPriceExTax = ex, SellPriceBreak = priceBreak });
            return this;
        }
    }

    class PPL : IProductPriceLevel
    {
        /// <summary>
        /// Defaults to FixedSell so entries made by At are priced from their fixed prices. A test
        /// sets it to null and expects decimal.MaxValue.
        /// </summary>
        public CalculationMethod? CalculationMethod { get; set; } = Altelor.Core.Enumerations.CalculationMethod.FixedSell;
        public decimal FixedPriceExTax { get; set; }
        public decimal FixedPriceIncTax { get; set; }
        public decimal MarkupFromCost { get; set; }
        public int Oid { get; set; }
        public IPriceLevel PriceLevel { get; set; }
        public IPriceLevel DiscountForPriceLevel { get; set; }
        public double? DiscountPercent { get; set; }
        public IProduct Product { get; set; }
        public decimal SellPriceBreak { get; set; }
    }

    /// <summary>A category or product entry of a contract.</summary>
    class Entry : ICategoryContract, IProductContract
    {
        public ContractPriceType ContractPriceType { get; set; }
        public IPriceLevel PriceLevel { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// Category and Product hold Oids, which are compared with product and category Oids
        /// through the comparer the tests pass in. The same class fills both entry lists.
        /// </summary>
        public int Category { get; set; }
        public int? Product { get; set; }
        public int? ReplacementProduct { get; set; }
        public decimal MaximumQuantity { get; set; }
        public decimal MaximumValue { get; set; }
        public decimal MinimumQuantity { get; set; }
        public decimal MinimumValue { get; set; }
    }

    class Contract : IContract
    {
        public ContractPriceType ContractPriceType { get; set; }
        public IPriceLevel PriceLevel { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// Defaults to true so a contract applies to any customer without Cards being filled. The
        /// entry lists are get-only and are filled by collection initializers.
        /// </summary>
        public bool AllCustomers { get; set; } = true;
        public bool AllProducts { get; set; }
        public bool AllSuppliers { get; set; }
        public IList<ICard> Cards { get; } = new List<ICard>();
        public IList<ICategoryContract> CategoryContracts { get; } = new List<ICategoryContract>();
        public ManualDiscountFilter ManualDiscountFilter { get; set; }
        public decimal MaximumCombinedQuantity { get; set; }
        public decimal MaximumCombinedValue { get; set; }
        public decimal MaximumQuantity { get; set; }
        public decimal MaximumValue { get; set; }
        public decimal MinimumCombinedQuantity { get; set; }
        public decimal MinimumCombinedValue { get; set; }
        public decimal MinimumQuantity { get; set; }
        public decimal MinimumValue { get; set; }
        public int Oid { get; set; }
        public IList<IProductContract> ProductContracts { get; } = new List<IProductContract>();
        public ThresholdValueType ThresholdValueType { get; set; }
    }

    class Customer : ICard { public int? CardType { get; set; } public int Oid { get; set; } public IPriceLevel PriceLevel { get; set; } }

    class SellLine : ISellPriceLine
    {
        public decimal EachQuantity { get; set; }
        public PriceType PriceType { get; set; }
        public IProduct Product { get; set; }
        public bool ProductReplaced { get; set; }
        public decimal ProductUnit { get; set; } = 1;
        public ITaxCode TaxCode { get; set; }
        public decimal UnitPriceExTax { get; set; }
        public decimal UnitPriceIncTax { get; set; }
        public bool IgnoreContract { get; set; }
    }

    class BuyLine : IBuyPriceLine
    {
        public IProduct Product { get; set; }
        public ITaxCode TaxCode { get; set; }
        public PriceType PriceType { get; set; }
        public bool ProductReplaced { get; set; }
        public decimal UnitPriceIncTax { get; set; }
        public decimal UnitPriceExTax { get; set; }
        public decimal ProductUnit { get; set; } = 1;
        public decimal EachQuantity { get; set; }
        public IProductSupplier ProductSupplier { get; set; }
    }

    class Supplier : IProductSupplier
    {
        public decimal DefaultBuyUnit { get; set; }
        public decimal CostPerBuyUnit { get; set; }
        /// <summary>
        /// Ignores the quantity and returns the flat cost; the tests expect 24 over a buy unit of
        /// 12 to give 2 each.
        /// </summary>
        public decimal GetCurrentCostExTaxPerBuyUnit(decimal eachQuantity) => CostPerBuyUnit;
    }
}
