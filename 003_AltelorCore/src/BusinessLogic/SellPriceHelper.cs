/*
 * Turns sale-document lines into per-product prices and feeds them, together with contract
 * pricing, into a ProductPriceCollection. GetProductPriceCollection runs AddProductPriceCollection
 * twice on one shared collection: first for sell lines, which have positive quantities, then for
 * credit lines, which have negative ones. Each pass calls GetPriceLines, which groups lines by
 * product and chooses among the cascaded price level, a quantity-break level and, for stock
 * products, the default level. It then hands the resulting PriceLines to BasePriceHelper with a
 * callback that prices each contract rule. All level lookups go through
 * GetCascadingProductPriceLevel and GetEachSellPrice, where decimal.MaxValue stands for a price
 * that cannot be worked out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Altelor.Core.Enumerations;
using Altelor.Core.Functions;
using Altelor.Core.Interface;

namespace Altelor.Core.BusinessLogic
{
    /// <summary>
    /// Every member is static and works only on its arguments, so no state is carried between
    /// calls.
    /// </summary>
    public static class SellPriceHelper
    {
        public delegate IPriceLevel PriceLevelGetter(IPriceLevel priceLevel);

        public static void AddProductPriceCollection(PriceGroup priceGroup, ICard customer, IPriceLevel orginalPriceLevel, ICollection<IContract> contracts, ICollection<ISellPriceLine> productLines,
            PriceType? overridePriceType, Func<int, int, bool> categoryComparer, ProductPriceCollection productPrices)
        {
            // && binds tighter than ||, so a line goes to Sell only when its EachQuantity is
            // positive and to Credit only when it is negative; zero-quantity lines join neither
            // group.
            var filteredProductLines = productLines.Where(l => priceGroup == PriceGroup.Sell && l.EachQuantity > 0 || priceGroup == PriceGroup.Credit && l.EachQuantity < 0);
            // Every line passed here shares one sign, so the Math.Abs(totalQty) used inside
            // GetPriceLines equals the sum of the lines' absolute quantities.
            var priceLines = GetPriceLines(customer, orginalPriceLevel, filteredProductLines, overridePriceType);

            foreach (var line in priceLines)
            {
                // Each grouped product's level price is recorded first, so an entry exists for it
                // before BasePriceHelper works contracts into the same collection.
                productPrices.Add(priceGroup, new ProductPrice(line.Product.Oid, line.PriceLevelType, line.PriceLevel, line.LevelPrice, line.Quantity, false, line.IgnoreContract));
            }

            // The lambda turns one contract price plus the level price into a PriceBase; percent
            // and value discounts are carried in it beside the unchanged level price rather than
            // subtracted here.
            BasePriceHelper.AddProductPriceCollection(priceGroup, contracts, priceLines, categoryComparer,
                               (product, taxCode, contractPrice, levelPrice, ignoreContract) =>
                               {
                                   var price = levelPrice;
                                   decimal profitPerc = 0;
                                   decimal discountAmount = 0;
                                   // This flag is the only thing that tells the two gross-profit
                                   // rules apart, since both use the same formula below.
                                   bool isProfitFifoContract = contractPrice.ContractPriceType == ContractPriceType.GrossProfitFromFifoCost;

                                   // With ignoreContract set, the rule is skipped and the level
                                   // price comes back with a zero percent and a zero discount.
                                   if (!ignoreContract)
                                   {
                                       switch (contractPrice.ContractPriceType)
                                       {
                                           // The level price is kept, and the contract value goes
                                           // into PriceBase's second slot, so nothing is deducted
                                           // at this point.
                                           case ContractPriceType.DiscountFromSellPercent:
                                               price = levelPrice;
                                               profitPerc = contractPrice.Value;
                                               break;
                                           case ContractPriceType.DiscountFromSellValue:
                                               price = levelPrice;
                                               discountAmount = contractPrice.Value;
                                               break;
                                           case ContractPriceType.MarkupFromCost:
                                               // Marks each cost up by the contract percent and
                                               // adds tax only when a tax code is present; with no
                                               // tax code, an EachCost of 10 and a value of 25 give
                                               // 10 × 125 / 100 = 12.5.
                                               price = taxCode != null ? product.EachCost * (100 + contractPrice.Value) / 100 * (1 + taxCode.Value / 100) : product.EachCost * (100 + contractPrice.Value) / 100;
                                               break;
                                           case ContractPriceType.PriceLevel:
                                               if (contractPrice.PriceLevel != null)
                                               {
                                                   // Cascades from the contract's own level with
                                                   // quantity int.MaxValue and isSpecifiedLevel true,
                                                   // so the contract level's break is waived and every
                                                   // later level in the chain passes its break too; if
                                                   // no level qualifies, the level price is kept.
                                                   var priceLevel = GetCascadingProductPriceLevel(product.ProductPriceLevels.Where(l => l.PriceLevel != null), int.MaxValue, contractPrice.PriceLevel, true);
                                                   if (priceLevel != null)
                                                   {
                                                       price = GetEachSellPrice(priceLevel, ThresholdValueType.IncTax);
                                                   }
                                               }
                                               break;
                                           case ContractPriceType.SpecificRetailInc:
                                               // The contract value is a price per sell unit, so it
                                               // is divided down to one each; 12 with a SellUnit of
                                               // 6 gives 2.
                                               price = contractPrice.Value / product.SellUnit;
                                               break;
                                           case ContractPriceType.SpecificRetailEx:
                                               // Same per-each division as above, with tax added on
                                               // top when a tax code is present.
                                               price = taxCode != null ? (contractPrice.Value / product.SellUnit) * (1 + taxCode.Value / 100) : contractPrice.Value / product.SellUnit;
                                               break;
                                           case ContractPriceType.GrossProfitFromCostPrice1Cost:
                                               // Grosses cost up so that the contract value is the
                                               // margin on the ex-tax price, then adds tax if a tax
                                               // code is present. An
                                               // EachCost of 60 and a value of 40 give 6000 / 60 =
                                               // 100, and a tax value of 10 makes that 100 × 110 /
                                               // 100 = 110.
                                               price = taxCode != null ? 100 * product.EachCost / (100 - contractPrice.Value) * (100 + taxCode.Value) / 100 : 100 * product.EachCost / (100 - contractPrice.Value);
                                               break;
                                           case ContractPriceType.GrossProfitFromFifoCost:
                                               price = taxCode != null ? 100 * product.EachCost / (100 - contractPrice.Value) * (100 + taxCode.Value) / 100 : 100 * product.EachCost / (100 - contractPrice.Value);
                                               break;
                                           case ContractPriceType.MatchCompetitor:
                                               // Only competitor levels with a non-zero fixed
                                               // inc-tax price count. The result is the lower of
                                               // the cheapest such price and the level price, so
                                               // matching never raises the price.
                                               var competitorPriceLevels = product.ProductPriceLevels.Where(ppl => ppl.PriceLevel != null && ppl.PriceLevel.CompetitorPrice && ppl.FixedPriceIncTax != 0).ToList();
                                               if (competitorPriceLevels.Count > 0)
                                               {
                                                   price = Math.Min(levelPrice, competitorPriceLevels.Min(ppl => ppl.FixedPriceIncTax));
                                               }
                                               break;
                                           default:
                                               break;
                                       }
                                   }

                                   return new PriceBase(price, profitPerc, discountAmount, isProfitFifoContract);
                               }, productPrices);
        }

        /// <summary>
        /// Cascades from priceLevel with its own break waived. If that finds nothing, or priceLevel
        /// is null, it falls back to the product's default level, and returns null when the product
        /// has no default level.
        /// </summary>
        public static IProductPriceLevel GetCascadingProductPriceLevel(IProduct product, decimal quantity, IPriceLevel priceLevel)
        {
            IProductPriceLevel cascadingProductPriceLevel = null;

            // Entries with no PriceLevel are dropped first, because both the cascade and the
            // default search read PriceLevel without a null check.
            var productPriceLevels = product.ProductPriceLevels.Where(l => l.PriceLevel != null).ToList();

            if (priceLevel != null)
            {
                cascadingProductPriceLevel = GetCascadingProductPriceLevel(productPriceLevels, quantity, priceLevel, true);
            }

            if (cascadingProductPriceLevel == null)
            {
                cascadingProductPriceLevel = productPriceLevels.Find(l => l.PriceLevel.Default);
            }

            return cascadingProductPriceLevel; //Return default price level by default
        }

        /// <summary>
        /// Walks the NextPriceLevel chain from pricelevel and returns the first product level that
        /// exists, meets its quantity break and has a non-zero inc-tax price. The break is waived
        /// when isSpecifiedLevel is true, which only the first call passes. Returns null when the
        /// chain ends without a match.
        /// </summary>
        public static IProductPriceLevel GetCascadingProductPriceLevel(IEnumerable<IProductPriceLevel> productPriceLevels, decimal quantity, IPriceLevel pricelevel, bool isSpecifiedLevel)
        {
            IProductPriceLevel productPriceLevel = null;

            // The query is materialised once, so the Count test and every recursive step reuse one
            // list instead of re-running it.
            IList<IProductPriceLevel> productPriceLevelGroup = productPriceLevels as IList<IProductPriceLevel> ?? productPriceLevels.ToList();

            if (productPriceLevelGroup.Count > 0 && pricelevel != null)
            {
                // Credit lines carry negative quantities, so the absolute value is compared with
                // the breaks; -12 is treated as 12.
                quantity = Math.Abs(quantity);
                productPriceLevel = productPriceLevelGroup.FirstOrDefault(l => l.PriceLevel.Oid == pricelevel.Oid && (quantity >= l.SellPriceBreak || isSpecifiedLevel));

                // Example: for a chain A → B where B's break is 10, A's price is 0 and the
                // quantity is 5, the search moves to B. B fails its break and has no next level,
                // so the result is null.
                if (pricelevel.NextPriceLevel != null)
                {
                    if (productPriceLevel == null)
                    {
                        productPriceLevel = GetCascadingProductPriceLevel(productPriceLevelGroup, quantity, pricelevel.NextPriceLevel, false);
                    }
                    else if (GetEachSellPrice(productPriceLevel, ThresholdValueType.IncTax) == 0)
                    {
                        // A zero price counts as no price, so the search moves on. A
                        // decimal.MaxValue result, which GetEachSellPrice gives when it cannot
                        // compute a price, is not zero and is kept.
                        productPriceLevel = GetCascadingProductPriceLevel(productPriceLevelGroup, quantity, pricelevel.NextPriceLevel, false);
                    }
                }
                else if (productPriceLevel != null && GetEachSellPrice(productPriceLevel, ThresholdValueType.IncTax) == 0)
                {
                    // At the end of the chain, a zero-priced match is discarded rather than
                    // returned.
                    productPriceLevel = null;
                }
            }

            return productPriceLevel;
        }

        /// <summary>
        /// Gets the default cost inc tax from <see cref="IProduct.ProductPriceLevels"/>.
        /// <br /><b>Applicable Scenario:</b>
        /// <br />1) Returns returning products.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public static decimal GetDefaultPriceIncTax(IProduct product)
        {
            // BasePriceHelper.MaxPrice is what comes back when the product has no default level.
            var cost = BasePriceHelper.MaxPrice;

            // Entries with a null PriceLevel are treated as non-default here rather than filtered
            // out.
            var defaultPricelevel = product.ProductPriceLevels.FirstOrDefault(l => l.PriceLevel?.Default ?? false);
            if (defaultPricelevel != null)
            {
                cost = GetEachSellPrice(defaultPricelevel, ThresholdValueType.IncTax);
            }
            return cost;
        }

        /// <summary>
        /// Calculates the each sell price from <see cref="IProductPriceLevel"/>.
        /// <br /><b>Applicable Scenario:</b>
        /// <br />1) Set retail price from product price level.
        /// </summary>
        /// <param name="productPriceLevel"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static decimal GetEachSellPrice(IProductPriceLevel productPriceLevel, ThresholdValueType type)
        {
            // decimal.MaxValue is the result whenever the price cannot be worked out: a missing
            // product or level, no calculation method, an unhandled method, or a discount level
            // whose base is absent. Callers pick prices with <, so this value never wins a
            // lowest-price test.
            var price = decimal.MaxValue;

            if (productPriceLevel?.Product != null && productPriceLevel.PriceLevel != null)
            {
                if (productPriceLevel.CalculationMethod != null)
                {
                    switch (productPriceLevel.CalculationMethod.Value)
                    {
                        case CalculationMethod.FixedSell:
                            price = type == ThresholdValueType.IncTax ? productPriceLevel.FixedPriceIncTax : productPriceLevel.FixedPriceExTax;
                            break;
                        case CalculationMethod.CurrentCost:
                            // The markup is a percent added to each cost; tax goes on only for the
                            // inc-tax figure, and only when the product has a sell tax code.
                            var cost = productPriceLevel.Product.EachCost * (1 + (productPriceLevel.MarkupFromCost / 100));
                            price = type == ThresholdValueType.IncTax && productPriceLevel.Product.TaxCodeSell != null ? cost * (1 + (productPriceLevel.Product.TaxCodeSell.Value / 100)) : cost;
                            break;
                        case CalculationMethod.DiscountFromPriceLevel:
                            var fromPriceLevel = productPriceLevel.DiscountForPriceLevel;

                            if (productPriceLevel.Product != null && fromPriceLevel != null)
                            {
                                // The base level is matched by reference to DiscountForPriceLevel,
                                // not by Oid as elsewhere. It is priced recursively with the same
                                // tax type before the discount is applied.
                                IProductPriceLevel basePriceLevel = productPriceLevel.Product.ProductPriceLevels.FirstOrDefault(l => l.PriceLevel == fromPriceLevel);

                                if (basePriceLevel != null)
                                {
                                    // A null DiscountPercent counts as no discount, so a base
                                    // price of 20 comes back unchanged as 20.
                                    price = GetEachSellPrice(basePriceLevel, type) * Convert.ToDecimal(1 - (productPriceLevel.DiscountPercent ?? 0) / 100);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return price;
        }

        /// <summary>
        /// Builds one PriceLine per product, stock-controlled products first and then non-stock
        /// ones. Lines whose product has no category, or another category type, get no PriceLine.
        /// </summary>
        public static List<PriceLine> GetPriceLines(ICard customer, IPriceLevel orginalPriceLevel, IEnumerable<ISellPriceLine> productLines, PriceType? overridePriceType)
        {
            var productPrices = new List<PriceLine>();

            // Materialised once because both passes below enumerate the input.
            productLines = productLines.ToList();

            // Stock products are grouped by Oid, so separate product instances with the same Oid
            // are priced together. The first line's product, tax code and ignoreContract stand for
            // the whole group.
            foreach (var groupedLine in productLines.Where(l => l.Product?.Category != null && l.Product.Category.CategoryType == CategoryType.StockControlProducts).GroupBy(l => l.Product.Oid))
            {
                var firstLine = groupedLine.First();
                var product = firstLine.Product;
                var taxCode = firstLine.TaxCode;
                var ignoreContract = firstLine.IgnoreContract;
                // A signed sum; the level and break lookups take its absolute value.
                var totalQty = groupedLine.Sum(l => l.EachQuantity);

                // One automatically priced line is enough to price the group from levels. Only a
                // group made entirely of manual-price, manual-value or replaced lines takes the
                // else branch. An override price type, when given, replaces every line's own type.
                if (groupedLine.Any(f => (overridePriceType ?? f.PriceType) != PriceType.ManualPrice
                                      && (overridePriceType ?? f.PriceType) != PriceType.ManualValue
                                      && !f.ProductReplaced))
                {
                    var priceLevelType = PriceLevelType.Default;
                    var priceLevel = orginalPriceLevel;
                    // MaxPrice stands until a level is found, so any real level, break or default
                    // price below it replaces it.
                    var levelPriceIncTax = BasePriceHelper.MaxPrice;
                    var levelPriceExTax = BasePriceHelper.MaxPrice;
                    var productPriceLevel = GetCascadingProductPriceLevel(product, totalQty, orginalPriceLevel);

                    if (productPriceLevel != null)
                    {
                        levelPriceIncTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.IncTax);
                        levelPriceExTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.ExTax);
                        priceLevel = productPriceLevel.PriceLevel;
                    }

                    // The customer type is set when the level the cascade actually chose is the
                    // customer's own level, compared by Oid.
                    if (customer?.PriceLevel != null
                            && priceLevel != null
                            && customer.PriceLevel.Oid == priceLevel.Oid)
                    {
                        priceLevelType = PriceLevelType.Customer;
                    }

                    // A quantity-break level replaces the current one only when it is a different
                    // level and its inc-tax price is strictly lower; on a tie, the current level
                    // and type are kept.
                    var qtyBreak = GetQuantityBreakPriceLevel(product, totalQty, priceLevel);
                    if (qtyBreak != null)
                    {
                        if (priceLevel == null || qtyBreak.Oid != priceLevel.Oid)
                        {
                            // If this cascade finds nothing, GetEachSellPrice returns
                            // decimal.MaxValue, which never beats the current price, so the null
                            // result is never dereferenced below.
                            productPriceLevel = GetCascadingProductPriceLevel(product, totalQty, qtyBreak);
                            var qtyPriceIncTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.IncTax);
                            if (qtyPriceIncTax < levelPriceIncTax)
                            {
                                levelPriceIncTax = qtyPriceIncTax;
                                levelPriceExTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.ExTax);
                                priceLevel = productPriceLevel.PriceLevel;
                                priceLevelType = PriceLevelType.QtyBreak;
                            }
                        }
                    }

                    // The default level wins over everything chosen so far when it is strictly
                    // cheaper, so a stock product's each price never exceeds its default level's
                    // price.
                    var defaultPricelevel = product.ProductPriceLevels.ToList().Find(l => l.PriceLevel?.Default ?? false);
                    if (defaultPricelevel != null)
                    {
                        var defaultPricelevelPriceIncTax = GetEachSellPrice(defaultPricelevel, ThresholdValueType.IncTax);
                        if (defaultPricelevelPriceIncTax < levelPriceIncTax)
                        {
                            levelPriceIncTax = defaultPricelevelPriceIncTax;
                            levelPriceExTax = GetEachSellPrice(defaultPricelevel, ThresholdValueType.ExTax);
                            priceLevel = defaultPricelevel.PriceLevel;
                            priceLevelType = PriceLevelType.Default;
                        }
                    }

                    // Group total inc tax: automatic lines are charged the chosen each price times
                    // their quantity, while manual or replaced lines keep their own unit price
                    // over ProductUnit. For example, 3 automatic at 5 plus 2 manual at 12 per unit
                    // of 2 gives 15 + 12 = 27.
                    var levelOnePrice = groupedLine.Sum(l => (overridePriceType ?? l.PriceType) != PriceType.ManualPrice
                        && (overridePriceType ?? l.PriceType) != PriceType.ManualValue
                        && !l.ProductReplaced ? levelPriceIncTax * Math.Abs(l.EachQuantity) : l.UnitPriceIncTax * Math.Abs(l.EachQuantity) / l.ProductUnit);

                    // The same total, worked ex tax.
                    var SnotlevelOnePrice = groupedLine.Sum(l => (overridePriceType ?? l.PriceType) != PriceType.ManualPrice
                        && (overridePriceType ?? l.PriceType) != PriceType.ManualValue
                        && !l.ProductReplaced ? levelPriceExTax * Math.Abs(l.EachQuantity) : l.UnitPriceExTax * Math.Abs(l.EachQuantity) / l.ProductUnit);

                    // The flag argument is false here and true in the all-manual branch; the
                    // quantity is stored as a positive count.
                    var priceLine = new PriceLine(product, priceLevelType, priceLevel, levelPriceIncTax, Math.Abs(totalQty), levelOnePrice, SnotlevelOnePrice, false, taxCode, ignoreContract);
                    productPrices.Add(priceLine);
                }
                else
                {
                    // Every line is manual, so the totals come only from the lines' own unit
                    // prices over ProductUnit, and the each level price is 0.
                    var retailPriceInc = groupedLine.Sum(line => line.UnitPriceIncTax * Math.Abs(line.EachQuantity) / line.ProductUnit);
                    var retailPriceEx = groupedLine.Sum(line => line.UnitPriceExTax * Math.Abs(line.EachQuantity) / line.ProductUnit);
                    var priceLine = new PriceLine(product, PriceLevelType.Default, orginalPriceLevel, 0, Math.Abs(totalQty), retailPriceInc, retailPriceEx, true, taxCode, ignoreContract);
                    productPrices.Add(priceLine);
                }
            }

            // Non-stock products are grouped by Product reference rather than Oid, and use
            // IsNoneOf for the same manual test. They skip the default-level comparison that stock
            // products get.
            foreach (var groupedLine in productLines.Where(l => l.Product?.Category?.CategoryType == CategoryType.NonStockControlProducts).GroupBy(l => l.Product))
            {
                var product = groupedLine.Key;
                var firstLine = groupedLine.First();
                var taxCode = firstLine.TaxCode;
                var ignoreContract = firstLine.IgnoreContract;
                var totalQty = groupedLine.Sum(l => l.EachQuantity);

                if (groupedLine.Any(l => (overridePriceType ?? l.PriceType).IsNoneOf(PriceType.ManualPrice, PriceType.ManualValue) && !l.ProductReplaced))
                {
                    var priceLevelType = PriceLevelType.Default;
                    var priceLevel = orginalPriceLevel;
                    var levelPriceIncTax = BasePriceHelper.MaxPrice;
                    var levelPriceExTax = BasePriceHelper.MaxPrice;
                    var productPriceLevel = GetCascadingProductPriceLevel(product, totalQty, orginalPriceLevel);

                    if (productPriceLevel != null)
                    {
                        levelPriceIncTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.IncTax);
                        levelPriceExTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.ExTax);
                        priceLevel = productPriceLevel.PriceLevel;
                    }

                    // A zero level price adds the line with zero prices and a Default type, with
                    // no customer or quantity-break handling; even manual lines in the group add
                    // nothing to its totals.
                    if (levelPriceIncTax != 0)
                    {
                        if (customer?.PriceLevel != null
                            && priceLevel != null
                            && customer.PriceLevel.Oid == priceLevel.Oid)
                        {
                            priceLevelType = PriceLevelType.Customer;
                        }

                        // Same rule as for stock products: switch only to a different, strictly
                        // cheaper quantity-break level.
                        var qtyBreak = GetQuantityBreakPriceLevel(product, totalQty, priceLevel);
                        if (qtyBreak != null)
                        {
                            if (priceLevel == null || qtyBreak.Oid != priceLevel.Oid)
                            {
                                productPriceLevel = GetCascadingProductPriceLevel(product, totalQty, qtyBreak);
                                var qtyPriceIncTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.IncTax);
                                if (qtyPriceIncTax < levelPriceIncTax)
                                {
                                    levelPriceIncTax = qtyPriceIncTax;
                                    levelPriceExTax = GetEachSellPrice(productPriceLevel, ThresholdValueType.ExTax);
                                    priceLevel = productPriceLevel.PriceLevel;
                                    priceLevelType = PriceLevelType.QtyBreak;
                                }
                            }
                        }

                        // Totals follow the stock rule: automatic lines at the chosen each price,
                        // manual or replaced lines at their own unit price over ProductUnit.
                        var itemUnitOne = groupedLine.Sum(l => (overridePriceType ?? l.PriceType).IsNoneOf(PriceType.ManualPrice, PriceType.ManualValue) && !l.ProductReplaced ? levelPriceIncTax * Math.Abs(l.EachQuantity) : l.UnitPriceIncTax * Math.Abs(l.EachQuantity) / l.ProductUnit);

                        var unitOne = groupedLine.Sum(l => (overridePriceType ?? l.PriceType).IsNoneOf(PriceType.ManualPrice, PriceType.ManualValue) && !l.ProductReplaced ? levelPriceExTax * Math.Abs(l.EachQuantity) : l.UnitPriceExTax * Math.Abs(l.EachQuantity) / l.ProductUnit);

                        var priceLine = new PriceLine(product, priceLevelType, priceLevel, levelPriceIncTax, Math.Abs(totalQty), itemUnitOne, unitOne, false, taxCode, ignoreContract);
                        productPrices.Add(priceLine);
                    }
                    else
                    {
                        productPrices.Add(new PriceLine(product, priceLevelType, priceLevel, 0, Math.Abs(totalQty), 0, 0, false, taxCode, ignoreContract));
                    }
                }
                else
                {
                    var retailPriceInc = groupedLine.Sum(line => line.UnitPriceIncTax * Math.Abs(line.EachQuantity) / line.ProductUnit);
                    var retailPriceEx = groupedLine.Sum(line => line.UnitPriceExTax * Math.Abs(line.EachQuantity) / line.ProductUnit);
                    var priceLine = new PriceLine(product, PriceLevelType.Default, orginalPriceLevel, 0, Math.Abs(totalQty), retailPriceInc, retailPriceEx, true, taxCode, ignoreContract);
                    productPrices.Add(priceLine);
                }
            }

            return productPrices;
        }

        /// <summary>
        /// Passes no override, so each line's own PriceType decides whether it is manual.
        /// </summary>
        public static ProductPriceCollection GetProductPriceCollection(ICard customer, IPriceLevel orginalPriceLevel, IEnumerable<IContract> contracts, IEnumerable<ISellPriceLine> productLines,
            Func<int, int, bool> categoryComparer, bool contractPricePriority)
        {
            return GetProductPriceCollection(customer, orginalPriceLevel, contracts, productLines, null, categoryComparer, contractPricePriority);
        }

        public static ProductPriceCollection GetProductPriceCollection(ICard customer, IPriceLevel orginalPriceLevel, IEnumerable<IContract> contracts, IEnumerable<ISellPriceLine> productLines,
            PriceType? overridePriceType, Func<int, int, bool> categoryComparer, bool contractPricePriority)
        {
            // contractPricePriority reaches only the collection's constructor; this one collection
            // receives both passes.
            var productCollection = new ProductPriceCollection(contractPricePriority);

            // Contracts and lines are materialised once because both the sell pass and the credit
            // pass enumerate them.
            IList<IContract> finalContracts = contracts as IList<IContract> ?? contracts.ToList();
            IList<ISellPriceLine> finalLines = productLines as IList<ISellPriceLine> ?? productLines.ToList();

            var sellGroup = PriceGroup.Sell;
            AddProductPriceCollection(sellGroup, customer, orginalPriceLevel, finalContracts, finalLines,
                overridePriceType, categoryComparer, productCollection);

            var creditGroup = PriceGroup.Credit;
            // The credit pass runs second against the same collection and takes only
            // negative-quantity lines.
            AddProductPriceCollection(creditGroup, customer, orginalPriceLevel, finalContracts, finalLines,
                overridePriceType, categoryComparer, productCollection);

            return productCollection;
        }

        /// <summary>
        /// Finds the level whose quantity break the absolute quantity reaches, or null. The
        /// candidates are split into runs of rising breaks, and the first run that yields a level
        /// decides.
        /// </summary>
        public static IPriceLevel GetQuantityBreakPriceLevel(IProduct product, decimal quantity, IPriceLevel startLevel)
        {
            IPriceLevel qtyBreakLevel = null;

            if (product?.ProductPriceLevels != null)
            {
                // When startLevel is set but has no next level, the grouping below holds only
                // startLevel's own entry, so the result can only be startLevel or null.
                List<IPriceLevel> eligibleLevels = product.ProductPriceLevels.Select(p => p.PriceLevel).ToList();

                if (startLevel?.NextPriceLevel != null)
                {
                    eligibleLevels = GetCascadingPriceLevels(startLevel);
                }

                quantity = Math.Abs(quantity);

                // Runs are searched in order, and the first one with a matching break ends the
                // search.
                foreach (var group in GetGroupedProductPriceLevelByQuantityBreak(product.ProductPriceLevels.Where(l => l.PriceLevel.IsAnyOf(eligibleLevels)), startLevel))
                {
                    qtyBreakLevel = GetPriceLevel(group, quantity);
                    if (qtyBreakLevel != null)
                    {
                        break;
                    }
                }
            }

            return qtyBreakLevel;
        }

        /// <summary>
        /// Splits the chain from startLevel into runs whose effective breaks keep rising. A null
        /// startLevel gives one group holding every level passed in, and a startLevel the product
        /// lacks gives no groups.
        /// </summary>
        private static IEnumerable<IEnumerable<IProductPriceLevel>> GetGroupedProductPriceLevelByQuantityBreak(IEnumerable<IProductPriceLevel> productPriceLevelGroup, IPriceLevel startLevel)
        {
            var groupedProductPriceLevels = new List<IEnumerable<IProductPriceLevel>>();

            if (startLevel == null)
            {
                groupedProductPriceLevels.Add(productPriceLevelGroup);
            }
            else
            {
                var priceLevels = new List<IProductPriceLevel>();

                var firstLevel = productPriceLevelGroup.FirstOrDefault(l => l.PriceLevel == startLevel);

                if (firstLevel != null)
                {
                    priceLevels.Add(firstLevel);

                    // The list is stored before it is filled, and later Add calls still show in
                    // this group because the same list object is kept.
                    groupedProductPriceLevels.Add(priceLevels);

                    IPriceLevel previousPricelevel = startLevel, nextPricelevel = startLevel.NextPriceLevel;

                    while (nextPricelevel != null)
                    {
                        var productPriceLevel = productPriceLevelGroup.FirstOrDefault(l => l.PriceLevel.Oid == nextPricelevel.Oid);

                        if (productPriceLevel != null)
                        {
                            // A level joins the current run when its break is 0 or above the
                            // previous level's effective break. A 0 → B 10 → C 20 → D 5 gives a
                            // run [A, B, C] followed by runs built from D onward, since 5 is not
                            // above 20.
                            if (productPriceLevel.SellPriceBreak == 0 || productPriceLevel.SellPriceBreak > previousPricelevel.GetQuantityBreak(productPriceLevelGroup))
                            {
                                priceLevels.Add(productPriceLevel);
                            }
                            else
                            {
                                groupedProductPriceLevels.AddRange(GetGroupedProductPriceLevelByQuantityBreak(productPriceLevelGroup, nextPricelevel));
                                break;
                            }
                        }

                        // Chain levels the product lacks are skipped, but previousPricelevel still
                        // moves onto them, and their effective break is 0.
                        previousPricelevel = nextPricelevel;
                        nextPricelevel = nextPricelevel.NextPriceLevel;
                    }
                }
            }

            return groupedProductPriceLevels;
        }

        /// <summary>
        /// The effective break is a level's own SellPriceBreak or, when that is 0, the effective
        /// break of the level whose NextPriceLevel points to it, matched by reference. With A at 10
        /// → B at 0, B's is 10. It is 0 when no earlier level exists, because this extension method
        /// accepts a null receiver.
        /// </summary>
        private static decimal GetQuantityBreak(this IPriceLevel priceLevel, IEnumerable<IProductPriceLevel> productPriceLevels)
        {
            decimal qtyBreak = 0;

            if (priceLevel != null)
            {
                var qtyBreakPPL = productPriceLevels.FirstOrDefault(l => l.PriceLevel == priceLevel);

                if (qtyBreakPPL != null)
                {
                    qtyBreak = qtyBreakPPL.SellPriceBreak;

                    if (qtyBreak == 0)
                    {
                        var previousPricelevel = productPriceLevels.Select(l => l.PriceLevel).FirstOrDefault(l => l.NextPriceLevel == priceLevel);

                        qtyBreak = previousPricelevel.GetQuantityBreak(productPriceLevels);
                    }
                }
            }

            return qtyBreak;
        }

        /// <summary>
        /// Picks the highest break the quantity reaches within one run. With A at 10 → B at 20, a
        /// quantity of 15 gives A, 20 or 25 gives B, and 5 gives null. Levels with a zero break are
        /// never returned.
        /// </summary>
        private static IPriceLevel GetPriceLevel(IEnumerable<IProductPriceLevel> productPriceLevelGroup, decimal quantity)
        {
            IPriceLevel priceLevel = null;

            var breaks = productPriceLevelGroup.Where(l => l.SellPriceBreak > 0).OrderBy(l => l.SellPriceBreak);
            foreach (var productPriceLevel in breaks)
            {
                if (productPriceLevel.SellPriceBreak == quantity)
                {
                    priceLevel = productPriceLevel.PriceLevel;
                    break;
                }

                if (productPriceLevel.SellPriceBreak < quantity)
                {
                    var nextpriceLevel = productPriceLevel.PriceLevel?.NextPriceLevel;

                    if (nextpriceLevel == null)
                    {
                        priceLevel = productPriceLevel.PriceLevel;
                        break;
                    }

                    // The next level is looked up among positive breaks only, so a next level with
                    // break 0, or one outside this run, counts as absent and the current level is
                    // taken.
                    var nextpriceProductPriceLevel = breaks.FirstOrDefault(ppl => ppl.PriceLevel == nextpriceLevel);

                    // When the next level's break is also reached, the loop moves on to that
                    // larger break instead of stopping here.
                    if (nextpriceProductPriceLevel != null && nextpriceProductPriceLevel.SellPriceBreak <= quantity)
                    {
                        continue;
                    }

                    priceLevel = productPriceLevel.PriceLevel;
                    break;
                }

                // Breaks are in ascending order, so once one exceeds the quantity no later one can
                // match.
                if (productPriceLevel.SellPriceBreak > quantity)
                {
                    break;
                }
            }

            return priceLevel;
        }

        /// <summary>
        /// Returns priceLevel followed by every level reached through NextPriceLevel, in chain
        /// order.
        /// </summary>
        private static List<IPriceLevel> GetCascadingPriceLevels(IPriceLevel priceLevel)
        {
            var cascadedPriceLevels = new List<IPriceLevel> { priceLevel };

            if (priceLevel.NextPriceLevel != null)
            {
                cascadedPriceLevels.AddRange(GetCascadingPriceLevels(priceLevel.NextPriceLevel));
            }

            return cascadedPriceLevels;
        }
    }
}
