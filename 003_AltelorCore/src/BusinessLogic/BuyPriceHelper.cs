/*
 * Works out the lowest buying price per product for a set of purchase lines, once for lines with
 * negative quantity (the Sell group) and once for lines with positive quantity (the Credit group).
 * GetProductPriceCollection runs AddProductPriceCollection for each group into one shared
 * ProductPriceCollection. Each run uses GetPriceLines to fold the lines into one PriceLine per
 * product. It stores each line's level price as a no-contract candidate, then hands the lines and
 * contracts to BasePriceHelper with a delegate that turns a contract price into a PriceBase. The
 * collection keeps whichever candidate per product is cheapest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;

namespace Altelor.Core.BusinessLogic
{
    public static class BuyPriceHelper
    {
        public static void AddProductPriceCollection(PriceGroup priceGroup, IPriceLevel orginalPriceLevel, ICollection<IContract> contracts, IEnumerable<IBuyPriceLine> productLines, Func<int, int, bool> categoryComparer, ProductPriceCollection productPrices)
        {
            // Sell keeps only negative-quantity lines and Credit only positive ones, so a line
            // with zero EachQuantity is dropped from both groups.
            var linesByPriceGroup = productLines.Where(l => (priceGroup == PriceGroup.Sell && l.EachQuantity < 0)
                                                            || (priceGroup == PriceGroup.Credit && l.EachQuantity > 0));

            var pricelines = GetPriceLines(orginalPriceLevel, linesByPriceGroup);

            foreach (var priceLine in pricelines)
            {
                // Each per-product line becomes a candidate with no contract and no discount.
                // Contract candidates added later replace it only if
                // ProductPriceCollection.Compare prefers them.
                productPrices.Add(priceGroup, new ProductPrice(priceLine.Product.Oid, priceLine.PriceLevelType, priceLine.PriceLevel, priceLine.LevelPrice, priceLine.Quantity, false, priceLine.IgnoreContract));
            }

            // The delegate maps one contract price for a product to a PriceBase, and productPrices
            // is passed along as the target collection. Contract types not listed in the switch
            // keep levelPrice with no discount.
            BasePriceHelper.AddProductPriceCollection(priceGroup, contracts, pricelines, categoryComparer, delegate(IProduct product, ITaxCode taxCode, IContractPrice contractPrice, decimal levelPrice, bool ignoreContract)
            {
                var discountedPrice = levelPrice;
                var discountPercent = 0M;
                var discountValue = 0M;
                // The FIFO flag is set only for GrossProfitFromFifoCost; that case uses the same
                // formula as GrossProfitFromCostPrice1Cost.
                var fifoPrice = contractPrice.ContractPriceType == ContractPriceType.GrossProfitFromFifoCost;
                switch (contractPrice.ContractPriceType)
                {
                    // The percent and value discount cases keep the level price and carry the
                    // discount separately. ProductPrice.GetDiscountPercent applies it later when
                    // prices are compared.
                    case ContractPriceType.DiscountFromSellPercent:
                        discountedPrice = levelPrice;
                        discountPercent = contractPrice.Value;
                        break;

                    case ContractPriceType.DiscountFromSellValue:
                        discountedPrice = levelPrice;
                        discountValue = contractPrice.Value;
                        break;

                    case ContractPriceType.MarkupFromCost:
                        // Markup on each cost, for example EachCost 10 with Value 25 gives 10 *
                        // 125 / 100 = 12.5.
                        discountedPrice = product.EachCost * (100 + contractPrice.Value) / 100;
                        break;

                    case ContractPriceType.SpecificRetailInc:
                        // A retail price per sell unit becomes a price per each, so SellUnit must
                        // be non-zero.
                        discountedPrice = contractPrice.Value / product.SellUnit;
                        break;

                    case ContractPriceType.SpecificRetailEx:
                        // Tax is added only when a tax code is present, for example Value 20,
                        // SellUnit 2, tax 15 gives 10 * 1.15 = 11.5.
                        discountedPrice = taxCode != null ? contractPrice.Value / product.SellUnit * (1 + taxCode.Value / 100) : contractPrice.Value / product.SellUnit;
                        break;

                    case ContractPriceType.GrossProfitFromCostPrice1Cost:
                        // A gross-margin price grossed up by tax, for example EachCost 60, Value
                        // 40, tax 15 gives 100 * 60 / 60 = 100, then 115. Tax is added only when a
                        // tax code is present, and Value must not be 100 here.
                        discountedPrice = taxCode != null ? 100 * product.EachCost / (100 - contractPrice.Value) * (100 + taxCode.Value) / 100 : 100 * product.EachCost / (100 - contractPrice.Value);
                        break;

                    case ContractPriceType.GrossProfitFromFifoCost:
                        discountedPrice = taxCode != null ? 100 * product.EachCost / (100 - contractPrice.Value) * (100 + taxCode.Value) / 100 : 100 * product.EachCost / (100 - contractPrice.Value);
                        break;
                    case ContractPriceType.MatchCompetitor:
                        // Enumerable.Min throws on an empty sequence, so the product needs at
                        // least one competitor price level with a non-zero price. For example,
                        // level 12 and competitor 10.99 give 10.99.
                        var competitorPrice = product.ProductPriceLevels.Where(ppl => ppl.PriceLevel != null && ppl.PriceLevel.CompetitorPrice && ppl.FixedPriceIncTax != 0).Min(ppl => ppl.FixedPriceIncTax);
                        discountedPrice = Math.Min(levelPrice, competitorPrice);
                        break;
                }

                return new PriceBase(discountedPrice, discountPercent, discountValue, fifoPrice);
            }, productPrices);
        }

        /// <summary>
        /// Returns the cost of one each from the given supplier, or from the product's primary
        /// supplier if none is given, dividing the cost per buy unit by DefaultBuyUnit. For
        /// example, 24 per buy unit with DefaultBuyUnit 12 gives 2 ex tax, or 2.30 with 15% tax. It
        /// returns BasePriceHelper.MaxPrice when there is no supplier, when DefaultBuyUnit is zero,
        /// or when IncTax is asked for without a tax code.
        /// </summary>
        public static decimal GetEachBuyPrice(IProduct product, IProductSupplier productSupplier, ITaxCode taxCode, decimal eachQuantity, ThresholdValueType type)
        {
            var price = BasePriceHelper.MaxPrice;
            if (productSupplier == null && product != null)
            {
                productSupplier = product.PrimaryProductSupplier;
            }

            if (productSupplier != null && productSupplier.DefaultBuyUnit != 0)
            {
                // eachQuantity is passed through unchanged to the supplier's cost lookup.
                var priceExTaxPerBuyUnit = productSupplier.GetCurrentCostExTaxPerBuyUnit(eachQuantity);
                if (type == ThresholdValueType.ExTax)
                {
                    price = priceExTaxPerBuyUnit / productSupplier.DefaultBuyUnit;
                }
                else if (taxCode != null)
                {
                    var priceExTax = priceExTaxPerBuyUnit / productSupplier.DefaultBuyUnit;
                    price = priceExTax + priceExTax * taxCode.Value / 100;
                }
            }

            return price;
        }

        /// <summary>
        /// Builds one PriceLine per product Oid. The first line of each group supplies the product,
        /// tax code and supplier. Quantities are summed with their signs, and the absolute sum is
        /// stored.
        /// </summary>
        public static List<PriceLine> GetPriceLines(IPriceLevel orginalPriceLevel, IEnumerable<IBuyPriceLine> productLines)
        {
            var priceLines = new List<PriceLine>();

            var lineGroupedByProducts = productLines.GroupBy(l => l.Product.Oid);

            foreach (var productLinesGroup in lineGroupedByProducts)
            {
                var line = productLinesGroup.First();
                var product = line.Product;
                var taxCode = line.TaxCode;
                var productSupplier = line.ProductSupplier;
                // Within a group the signs agree when called from AddProductPriceCollection, so
                // the sum's absolute value is the total quantity.
                var lineEachQuantity = productLinesGroup.Sum(l => l.EachQuantity);

                // When at least one line is priced normally, the supplier cost sets the level
                // price. Manual-price, manual-value and replaced lines still add value from their
                // own unit prices.
                if (productLinesGroup.Any(f => f.PriceType != PriceType.ManualPrice && f.PriceType != PriceType.ManualValue && !f.ProductReplaced))
                {
                    var priceIncTax = GetEachBuyPrice(product, productSupplier, taxCode, lineEachQuantity, ThresholdValueType.IncTax);
                    var priceExTax = GetEachBuyPrice(product, productSupplier, taxCode, lineEachQuantity, ThresholdValueType.ExTax);

                    /// In case of line has been replaced or price is manually calculated how much the seller is 
                    /// happy relative to quantity.Replaced price should not be effected by product bought price at all.PriceTypes that 
                    /// should not be affected are ManualPrice,ManualValue and when product is replaced.
                    var valueIncTax = productLinesGroup.Sum(l => (l.PriceType == PriceType.ManualPrice || l.PriceType == PriceType.ManualValue || l.ProductReplaced) ? l.UnitPriceIncTax * Math.Abs(l.EachQuantity) / l.ProductUnit : priceIncTax * Math.Abs(l.EachQuantity));
                    // Values of manual or replaced lines are per ProductUnit, so ProductUnit must
                    // be non-zero. For example, UnitPriceExTax 30, EachQuantity -6 and ProductUnit
                    // 3 give 60.
                    var valueExTax = productLinesGroup.Sum(l => (l.PriceType == PriceType.ManualPrice || l.PriceType == PriceType.ManualValue || l.ProductReplaced) ? l.UnitPriceExTax * Math.Abs(l.EachQuantity) / l.ProductUnit : priceExTax * Math.Abs(l.EachQuantity));

                    // The level price is the inc-tax each cost, there is no price level, and the
                    // line is not ignored.
                    var priceLine = new PriceLine(product, PriceLevelType.Default, null, priceIncTax, Math.Abs(lineEachQuantity), valueIncTax, valueExTax, false, taxCode, false);
                    priceLines.Add(priceLine);
                }
                else
                {
                    // Every line is manual or replaced, so value comes only from the lines' own
                    // prices.
                    var valueIncTax = productLinesGroup.Sum(l => l.UnitPriceIncTax * Math.Abs(l.EachQuantity) / l.ProductUnit);
                    var valueExTax = productLinesGroup.Sum(l => l.UnitPriceExTax * Math.Abs(l.EachQuantity) / l.ProductUnit);

                    // A level price of 0 and Ignored set true mark a product whose price came from
                    // the lines. The original price level is kept for reference.
                    var priceLine = new PriceLine(product, PriceLevelType.Default, orginalPriceLevel, 0, Math.Abs(lineEachQuantity), valueIncTax, valueExTax, true, taxCode, false);
                    priceLines.Add(priceLine);
                }
            }

            return priceLines;
        }

        public static ProductPriceCollection GetProductPriceCollection(IPriceLevel orginalPriceLevel, ICollection<IContract> contracts, IEnumerable<IBuyPriceLine> productLines, Func<int, int, bool> categoryComparer)
        {
            var productpricecollection = new ProductPriceCollection(false);
            // Materialising once lets the Sell and Credit passes reuse the same sequences without
            // enumerating them twice.
            var contractsList = contracts as IList<IContract> ?? contracts.ToList();
            var linesList = productLines as IList<IBuyPriceLine> ?? productLines.ToList();
            // The collection is built without contract priority, so only the lower discounted
            // price decides between candidates. The Sell and Credit results live in separate
            // dictionaries of the same collection.
            AddProductPriceCollection(PriceGroup.Sell, orginalPriceLevel, contractsList, linesList, categoryComparer, productpricecollection);
            AddProductPriceCollection(PriceGroup.Credit, orginalPriceLevel, contractsList, linesList, categoryComparer, productpricecollection);
            return productpricecollection;
        }
    }
}
