/*
 * Exercises the sell and buy pricing helpers through small implementations of the pricing
 * interfaces. SellPriceHelper and BuyPriceHelper turn document lines into a
 * ProductPriceCollection, while BasePriceHelper decides which contracts and lines qualify and what
 * a contract is worth. Most tests build products priced at four linked levels, add optional
 * contracts and lines, then read prices back by price group and product Oid. The helpers receive
 * an Oid comparer, and contract entries here name products and categories by Oid, so those numbers
 * must match the products built below. xUnit creates the class anew for each test, so every test
 * gets fresh levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Altelor.Core.BusinessLogic;
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using Xunit;

namespace Altelor.Tests.Core
{
    public class PricingTests
    {
        /// <summary>
        /// At 10 percent tax, 11 inc is 10 ex; every widget level uses this same ratio.
        /// </summary>
        static readonly Tax Gst = new Tax { Oid = 1, Value = 10 };
        /// <summary>
        /// Oid 1 is the category that contract entries below refer to; the stock-control type is
        /// what markup contracts require.
        /// </summary>
        static readonly Cat Stock = new Cat { Oid = 1, CategoryType = CategoryType.StockControlProducts };
        static readonly Func<int, int, bool> Same = (a, b) => a == b;
        // Chain: trade -> retail (default) -> qty10 (break 10) -> qty20 (break 20).
        readonly Level qty20, qty10, retail, trade;

        /// <summary>
        /// Levels are created from the end of the chain back, because each one needs its successor
        /// built first.
        /// </summary>
        public PricingTests()
        {
            qty20 = new Level { Oid = 3 };
            qty10 = new Level { Oid = 2, NextPriceLevel = qty20 };
            retail = new Level { Oid = 1, Default = true, NextPriceLevel = qty10 };
            trade = new Level { Oid = 4, NextPriceLevel = retail };
        }

        /// <summary>
        /// The widget costs 11/10 at retail, 9.9/9 from 10 each at qty10 and 8.8/8 from 20 each at
        /// qty20. It has no trade price, so a trade customer cascades to retail.
        /// </summary>
        Prod Widget() => new Prod { Oid = 10, Category = Stock, TaxCodeSell = Gst }.At(retail, 11, 10).At(qty10, 9.9m, 9, 10).At(qty20, 8.8m, 8, 20);
        /// <summary>
        /// The gadget has only a retail price, 20 inc and 18 ex, and no quantity breaks.
        /// </summary>
        Prod Gadget() => new Prod { Oid = 20, Category = Stock, TaxCodeSell = Gst }.At(retail, 20, 18);
        static SellLine Line(IProduct p, decimal qty) => new SellLine { Product = p, EachQuantity = qty, TaxCode = Gst };
        /// <summary>
        /// Contract Oid 7 with a single product entry; AllCustomers is true by default, so no card
        /// is needed.
        /// </summary>
        static Contract ForProduct(int oid, ContractPriceType type, decimal value) =>
            new Contract { Oid = 7, ProductContracts = { new Entry { Product = oid, ContractPriceType = type, Value = value } } };
        /// <summary>
        /// A line already priced at the default level. The each price is inc divided by quantity,
        /// for example 22 over 2 gives 11, and ignored lines count towards limits but are not
        /// priced.
        /// </summary>
        static PriceLine PLine(IProduct p, decimal qty, decimal inc, decimal ex = 0, bool ignored = false) =>
            new PriceLine(p, PriceLevelType.Default, null, inc / qty, qty, inc, ex, ignored, Gst, false);
        /// <summary>
        /// Runs the contract stage alone for one contract. The callback prices a qualifying line at
        /// the Value of its third argument, so tests only count the returned SellPrices to see
        /// which lines a contract reached.
        /// </summary>
        static ProductPriceCollection Run(IContract c, params PriceLine[] lines) =>
            BasePriceHelper.AddProductPriceCollection(PriceGroup.Sell, new List<IContract> { c }, lines, Same, (p, t, cp, lp, ig) => new PriceBase(cp.Value, 0, 0, false), new ProductPriceCollection(false));

        [Fact]
        public void SaleDocument_PricesSellAndCreditLinesWithBreaksAndContracts()
        {
            Prod widget = Widget(), gadget = Gadget();
            // The trade level has no entries, so prices come through the cascade; the widget
            // appears on two lines, 12 and −1.
            var prices = SellPriceHelper.GetProductPriceCollection(new Customer { Oid = 1, PriceLevel = trade }, trade,
                new[] { ForProduct(20, ContractPriceType.DiscountFromSellPercent, 10) },
                new[] { Line(widget, 12), Line(gadget, 2), Line(widget, -1) }, Same, false);

            // 12 meets qty10's break of 10 but not qty20's break of 20, giving 9.9 at a
            // quantity-break level with no contract.
            var w = prices.GetPrice(PriceGroup.Sell, 10);
            Assert.Equal((9.9m, PriceLevelType.QtyBreak, qty10, (int?)null), (w.Price, w.PriceLevelType, (Level)w.PriceLevel, w.Contract));
            // The contract keeps the level price of 20 and records 10 percent off, so the
            // discounted price is 20 × 0.9 = 18.
            var g = prices.GetPrice(PriceGroup.Sell, 20);
            Assert.Equal((20m, 10m, 18m, (int?)7), (g.Price, g.DiscountPercent, g.GetPriceWithDiscount(), g.Contract));
            // The −1 widget line becomes the only credit price: 11 at the default level with a
            // positive quantity of 1, unaffected by the break the sale line reached.
            var credit = Assert.Single(prices.CreditPrices);
            Assert.Equal((10, 11m, 1m, PriceLevelType.Default), (credit.Product, credit.Price, credit.Quantity, credit.PriceLevelType));
        }

        [Fact]
        public void GrossProfitContract_LineWithoutTaxCodeIsPricedExTax()
        {
            var p = new Prod { Oid = 40, Category = Stock, EachCost = 60 }.At(retail, 120);
            // The line has no tax code, so 40 percent gross profit on a cost of 60 is worked ex
            // tax: 60 / (1 − 0.40) = 100, below the level's 120.
            var g = SellPriceHelper.GetProductPriceCollection(null, retail, new[] { ForProduct(40, ContractPriceType.GrossProfitFromCostPrice1Cost, 40) },
                new[] { new SellLine { Product = p, EachQuantity = 1 } }, Same, false).GetPrice(PriceGroup.Sell, 40);
            Assert.Equal((100m, (int?)7), (g.Price, g.Contract));
        }

        [Theory]
        [InlineData(false, 20, null)]
        [InlineData(true, 25, 7)]
        public void ContractPriority_LetsADearerContractPriceWin(bool priority, decimal expected, int? contract)
        {
            // Without priority, the cheaper level price of 20 beats the contract's 25 and no
            // contract is recorded. With priority, 25 wins and contract Oid 7 is kept.
            var prices = SellPriceHelper.GetProductPriceCollection(null, retail, new[] { ForProduct(20, ContractPriceType.SpecificRetailInc, 25) },
                new[] { Line(Gadget(), 1) }, Same, priority);
            var g = prices.GetPrice(PriceGroup.Sell, 20);
            Assert.Equal((expected, contract), (g.Price, g.Contract));
        }

        [Fact]
        public void SaleContracts_IgnoreContractLineKeepsLevelPrice_ManualLineIsNotRepriced()
        {
            var line = Line(Gadget(), 1);
            line.IgnoreContract = true;
            var g = SellPriceHelper.GetProductPriceCollection(null, retail, new[] { ForProduct(20, ContractPriceType.DiscountFromSellPercent, 10) }, new[] { line }, Same, true)
                .GetPrice(PriceGroup.Sell, 20);
            // The ignored line keeps 20 with no discount, yet the matching contract Oid and the
            // IgnoreContract flag are still carried into the price.
            Assert.Equal((20m, 0m, (int?)7, true), (g.Price, g.DiscountPercent, g.Contract, g.IgnoreContract));

            var manual = new SellLine { Product = Widget(), EachQuantity = 2, TaxCode = Gst, PriceType = PriceType.ManualPrice, UnitPriceIncTax = 15, UnitPriceExTax = 13 };
            // A manual-price line passes through as ignored with no level price. Its values are
            // unit price times quantity: 15 × 2 = 30 inc and 13 × 2 = 26 ex.
            var pl = Assert.Single(SellPriceHelper.GetPriceLines(null, retail, new[] { manual }, null));
            Assert.Equal((true, 0m, 30m, 26m), (pl.Ignored, pl.LevelPrice, pl.ValueIncTax, pl.ValueExTax));
        }

        [Fact]
        public void EachSellPrice_FollowsCascadeBreaksAndDefault()
        {
            var w = Widget();
            // Trade has no widget entry and 5 is below the first break, so the cascade stops at
            // retail.
            Assert.Equal(retail, SellPriceHelper.GetCascadingProductPriceLevel(w, 5, trade).PriceLevel);
            Assert.Equal(11m, SellPriceHelper.GetEachSellPrice(w.Levels[0], ThresholdValueType.IncTax));
            Assert.Equal(10m, SellPriceHelper.GetEachSellPrice(w.Levels[0], ThresholdValueType.ExTax));
            // Breaks compare the absolute quantity: 5 is below every break, 12 reaches qty10, and
            // both 25 and −25 reach qty20.
            Assert.Equal(new IPriceLevel[] { null, qty10, qty20, qty20 }, new[] { 5m, 12m, 25m, -25m }.Select(q => SellPriceHelper.GetQuantityBreakPriceLevel(w, q, retail)));
            // The default price comes from the level flagged Default, here retail.
            Assert.Equal(11m, SellPriceHelper.GetDefaultPriceIncTax(w));
        }

        [Fact]
        public void EachSellPrice_CalculationMethods()
        {
            var p = new Prod { Oid = 1, EachCost = 10, TaxCodeSell = Gst }.At(retail, 20, 0);
            p.Levels.Add(new PPL { Product = p, PriceLevel = trade, CalculationMethod = CalculationMethod.CurrentCost, MarkupFromCost = 50 });
            p.Levels.Add(new PPL { Product = p, PriceLevel = qty10, CalculationMethod = CalculationMethod.DiscountFromPriceLevel, DiscountForPriceLevel = retail, DiscountPercent = 10 });
            p.Levels.Add(new PPL { Product = p, PriceLevel = qty20, CalculationMethod = null });
            // Fixed gives 20. Current cost 10 plus a 50 percent markup is 15 ex, or 16.5 inc at 10
            // percent. Ten percent off retail's 20 gives 18. A null method gives decimal.MaxValue.
            Assert.Equal(new[] { 20m, 16.5m, 18m, decimal.MaxValue }, p.Levels.Select(l => SellPriceHelper.GetEachSellPrice(l, ThresholdValueType.IncTax)));
            // Read ex tax, the same markup stops at 15, before tax is added.
            Assert.Equal(15m, SellPriceHelper.GetEachSellPrice(p.Levels[1], ThresholdValueType.ExTax));
        }

        [Fact]
        public void Cascade_Ends()
        {
            // A zero price moves on; a next level whose break is not met ends the chain with nothing.
            var a = new Level { Oid = 5 }; var b = new Level { Oid = 6 }; a.NextPriceLevel = b;
            var p = new Prod { Oid = 1 }.At(a, 0).At(b, 4, 0, 10);
            Assert.Null(SellPriceHelper.GetCascadingProductPriceLevel(p.Levels, 5, a, true));
            // Exactly 10 meets b's break, so the break is inclusive.
            Assert.Equal(b, SellPriceHelper.GetCascadingProductPriceLevel(p.Levels, 10, a, true).PriceLevel);
            // No level found falls back to the default level, or to nothing.
            Assert.Equal(retail, SellPriceHelper.GetCascadingProductPriceLevel(Gadget(), 1, null).PriceLevel);
            // No level in the trade chain has an entry for this product, and it has no
            // default-level entry, so nothing is found and the default price is MaxPrice.
            Assert.Null(SellPriceHelper.GetCascadingProductPriceLevel(p, 1, trade));
            Assert.Equal(BasePriceHelper.MaxPrice, SellPriceHelper.GetDefaultPriceIncTax(p));
        }

        [Fact]
        public void PurchaseDocument_UsesSupplierCostPerBuyUnitAndBuyContracts()
        {
            // The supplier gives 24 per buy unit of 12, which is 2 each ex and 2.2 inc; EachCost
            // of 1.5 plays no part without a contract.
            var p = new Prod { Oid = 30, Category = Stock, EachCost = 1.5m, PrimaryProductSupplier = new Supplier { DefaultBuyUnit = 12, CostPerBuyUnit = 24 } };
            var lines = new[] { new BuyLine { Product = p, TaxCode = Gst, EachQuantity = -6 }, new BuyLine { Product = p, TaxCode = Gst, EachQuantity = 4 } };
            var plain = BuyPriceHelper.GetProductPriceCollection(null, new List<IContract>(), lines, Same);
            // On this purchase document, the −6 line lands in SellPrices with quantity 6 and the
            // +4 line in CreditPrices with quantity 4, both at 2.2.
            Assert.Equal((2.2m, 6m, 2.2m, 4m), (plain.SellPrices[0].Price, plain.SellPrices[0].Quantity, plain.CreditPrices[0].Price, plain.CreditPrices[0].Quantity));

            var markup = new Contract { Oid = 8, CategoryContracts = { new Entry { Category = 1, ContractPriceType = ContractPriceType.MarkupFromCost, Value = 20 } } };
            var withContract = BuyPriceHelper.GetProductPriceCollection(null, new List<IContract> { markup }, lines, Same);
            // The 20 percent markup category contract works from EachCost instead: 1.5 × 1.2 =
            // 1.8, recorded against contract Oid 8.
            Assert.Equal((1.8m, (int?)8), (withContract.SellPrices[0].Price, withContract.SellPrices[0].Contract));
        }

        [Fact]
        public void EachBuyPrice_WithoutSupplierUnitOrTaxIsMaxPrice()
        {
            var s = new Supplier { DefaultBuyUnit = 12, CostPerBuyUnit = 24 };
            // 24 per buy unit over a buy unit of 12 gives 2 each ex tax.
            Assert.Equal(2m, BuyPriceHelper.GetEachBuyPrice(null, s, null, 1, ThresholdValueType.ExTax));
            // An inc-tax price needs a tax code; without one the result is MaxPrice. No supplier,
            // or a zero buy unit, also gives MaxPrice.
            Assert.Equal(BasePriceHelper.MaxPrice, BuyPriceHelper.GetEachBuyPrice(null, s, null, 1, ThresholdValueType.IncTax));
            Assert.Equal(BasePriceHelper.MaxPrice, BuyPriceHelper.GetEachBuyPrice(new Prod(), null, Gst, 1, ThresholdValueType.ExTax));
            Assert.Equal(BasePriceHelper.MaxPrice, BuyPriceHelper.GetEachBuyPrice(null, new Supplier(), Gst, 1, ThresholdValueType.ExTax));
        }

        [Fact]
        public void Contract_ValueEligibilityAndQualifyingLines()
        {
            var w = Widget();
            var c = new Contract { Oid = 9, CategoryContracts = { new Entry { Category = 1, Value = 10 } }, ProductContracts = { new Entry { Product = 10, Value = 5 } } };
            // The product entry wins over the category entry, giving 5 rather than 10. A product
            // without its own entry gets the category's 10, and no contract at all gives 100000.
            Assert.Equal(5m, BasePriceHelper.GetContractValue(c, w, Same));
            Assert.Equal(10m, BasePriceHelper.GetContractValue(c, Gadget(), Same));
            Assert.Equal(100000m, BasePriceHelper.GetContractValue(null, w, Same));
            Assert.True(BasePriceHelper.ValidateContract(c, c.ProductContracts[0], w));
            var lines = BasePriceHelper.GetContractPriceLines(new List<IContract> { c }, new[] { PLine(w, 2, 22) }, Same);
            Assert.Equal(new[] { 9, 9 }, lines.Select(l => l.Contract)); // once for the category entry, once for the product entry
        }

        [Theory]
        [InlineData(ContractPriceType.DiscountFromSellPercent, false, ManualDiscountFilter.None, false)]
        [InlineData(ContractPriceType.DiscountFromSellPercent, false, ManualDiscountFilter.DontAllowSellPriceDiscountsOnly, true)]
        [InlineData(ContractPriceType.DiscountFromSellValue, true, ManualDiscountFilter.None, true)]
        [InlineData(ContractPriceType.SpecificRetailInc, false, ManualDiscountFilter.None, true)]
        public void ValidateContract_DiscountTypesNeedDiscountableProducts(ContractPriceType type, bool discountable, ManualDiscountFilter filter, bool expected)
        {
            // Discount contract types fail for a product that disallows sell price discounts,
            // unless the filter is DontAllowSellPriceDiscountsOnly. A specific retail price
            // applies regardless.
            var p = Widget();
            p.AllowSellPriceDiscounts = discountable;
            Assert.Equal(expected, BasePriceHelper.ValidateContract(new Contract { ManualDiscountFilter = filter }, new Entry { ContractPriceType = type }, p));
        }

        [Fact]
        public void ValidateContract_MarkupNeedsStockCategory_PriceLevelNeedsTheLevel()
        {
            var nonStock = new Prod { Category = new Cat { CategoryType = CategoryType.NonStockControlProducts } }.At(retail, 1);
            // A markup entry needs a stock-control category. A price-level entry needs the product
            // to have a price at that level, which it has at retail and not at trade.
            Assert.False(BasePriceHelper.ValidateContract(new Contract(), new Entry { ContractPriceType = ContractPriceType.MarkupFromCost }, nonStock));
            Assert.True(BasePriceHelper.ValidateContract(new Contract(), new Entry { ContractPriceType = ContractPriceType.PriceLevel, PriceLevel = retail }, nonStock));
            Assert.False(BasePriceHelper.ValidateContract(new Contract(), new Entry { ContractPriceType = ContractPriceType.PriceLevel, PriceLevel = trade }, nonStock));
        }

        [Theory] // combined limits: minimums inclusive, maximums exclusive
        [InlineData(10, 0, 2)]
        [InlineData(12, 0, 0)]
        [InlineData(0, 12, 2)]
        [InlineData(0, 11, 0)]
        public void CombinedQuantityLimits(decimal min, decimal max, int kept)
        {
            var c = new Contract { AllProducts = true, ContractPriceType = ContractPriceType.SpecificRetailInc, MinimumCombinedQuantity = min, MaximumCombinedQuantity = max };
            // The combined quantity is 4 + 7 = 11. A minimum of 10 keeps both lines and a minimum
            // of 12 drops both. A maximum of 12 keeps them, while a maximum of 11 drops them.
            Assert.Equal(kept, BasePriceHelper.GetContractPriceLines(new List<IContract> { c }, new[] { PLine(Widget(), 4, 44), PLine(Gadget(), 7, 140) }, Same).Count);
        }

        [Theory] // the combined value is summed inc or ex tax as the contract says
        [InlineData(ThresholdValueType.IncTax, 1)]
        [InlineData(ThresholdValueType.ExTax, 0)]
        public void CombinedValueFollowsThresholdValueType(ThresholdValueType type, int kept)
        {
            var c = new Contract { AllProducts = true, ContractPriceType = ContractPriceType.SpecificRetailInc, MinimumCombinedValue = 105, ThresholdValueType = type };
            // The line is worth 110 inc and 100 ex, so a minimum of 105 is met only when the
            // contract sums inc tax.
            Assert.Equal(kept, BasePriceHelper.GetContractPriceLines(new List<IContract> { c }, new[] { PLine(Widget(), 10, 110, 100) }, Same).Count);
        }

        [Fact]
        public void IgnoredLinesCountTowardsLimitsButAreNotPriced()
        {
            var c = new Contract { AllProducts = true, ContractPriceType = ContractPriceType.SpecificRetailInc, MinimumCombinedQuantity = 10 };
            // 7 priced widgets plus 3 ignored gadgets reach the minimum of 10 exactly, yet only
            // the widget comes back.
            var kept = BasePriceHelper.GetContractPriceLines(new List<IContract> { c }, new[] { PLine(Widget(), 7, 77), PLine(Gadget(), 3, 60, 0, true) }, Same);
            Assert.Equal(10, Assert.Single(kept).Product.Oid);
        }

        [Theory] // category limits apply to the category's total: all lines priced or none
        [InlineData(4, 7, 2)]
        [InlineData(4, 5, 0)]
        public void CategoryThresholdIsAllOrNothing(decimal q1, decimal q2, int priced)
        {
            var c = new Contract { Oid = 3, CategoryContracts = { new Entry { Category = 1, ContractPriceType = ContractPriceType.SpecificRetailInc, Value = 1, MinimumQuantity = 10 } } };
            // The category total of 4 + 7 = 11 meets the minimum of 10 although neither line does
            // alone, so both lines are priced. A total of 4 + 5 = 9 fails and prices neither.
            Assert.Equal(priced, Run(c, PLine(Widget(), q1, q1 * 11), PLine(Gadget(), q2, q2 * 20)).SellPrices.Count);
        }

        [Theory] // all-product and product-entry limits check each line alone, inclusively
        [InlineData(5, 1)]
        [InlineData(4, 0)]
        [InlineData(9, 0)]
        public void LineThresholdsAreInclusive(decimal qty, int priced)
        {
            // Quantity 5 is worth 55 and meets both bounds at their edges. Quantity 4 falls below
            // the minimum, and quantity 9 is worth 99, which is over the maximum value.
            var all = new Contract { Oid = 3, AllProducts = true, ContractPriceType = ContractPriceType.SpecificRetailInc, Value = 1, MinimumQuantity = 5, MaximumValue = 55 };
            Assert.Equal(priced, Run(all, PLine(Widget(), qty, qty * 11)).SellPrices.Count);
            var product = new Contract { Oid = 3, ProductContracts = { new Entry { Product = 10, ContractPriceType = ContractPriceType.SpecificRetailInc, Value = 1, MinimumQuantity = 5, MaximumValue = 55 } } };
            Assert.Equal(priced, Run(product, PLine(Widget(), qty, qty * 11)).SellPrices.Count);
        }
    }
}
