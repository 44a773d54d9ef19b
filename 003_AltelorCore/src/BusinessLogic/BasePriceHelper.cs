/*
 * Works out contract prices for a set of sale lines in two passes. GetContractPriceLines copies
 * each line once per matching contract, category entry or product entry, and stamps each copy with
 * the contract's Oid. It keeps a contract's copies only when their combined quantity and value
 * stay inside the contract's combined limits. AddProductPriceCollection then applies the per-line,
 * per-category and per-product thresholds to those copies, asks the supplied price getter to price
 * each line that passes, and adds the result to the caller's collection. ValidateContract gates
 * which price types may apply to a product, and GetContractValue picks the value of the most
 * specific matching contract entry.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Altelor.Core.BusinessLogic
{
    public static class BasePriceHelper
    {
        public delegate PriceBase PriceGetter(IProduct product, ITaxCode taxCode, IContractPrice contractPrice, decimal levelPrice);
        public delegate bool CategoryComparer(int contractCategory, int productCategory);

        public static decimal MaxPrice => 9999999;

        /// <summary>
        /// Add product Prices for all Contracts
        /// </summary>
        /// <param name="priceGroup">the group, key to index</param>
        /// <param name="contracts">relevant contracts</param>
        /// <param name="originalPriceLines">list of PriceLine</param>
        /// <param name="priceGetter">function to get a Price object</param>
        /// <param name="categoryComparer">function to compare 2 categories</param>
        public static ProductPriceCollection AddProductPriceCollection(PriceGroup priceGroup, ICollection<IContract> contracts, ICollection<PriceLine> originalPriceLines, Func<int, int, bool> categoryComparer, Func<IProduct, ITaxCode, IContractPrice, decimal, bool, PriceBase> priceGetter, ProductPriceCollection productPrices)
        {
            // Filtering must run first, because only copies that passed the combined limits carry
            // a Contract Oid. A contract whose combined limits failed therefore finds no lines
            // below and adds no prices.
            var filteredPriceLines = GetContractPriceLines(contracts, originalPriceLines, categoryComparer);

            foreach (var currentContract in contracts)
            {
                // Lines are matched to the contract by the Oid stamped on the copy. One original
                // line can appear here several times: once for each category entry it matched, and
                // once more for a product entry.
                var relevantPriceLines = filteredPriceLines.Where(l => l.Contract == currentContract.Oid).ToList();
                //All products
                if (currentContract.AllProducts)
                {
                    foreach (var priceLine in relevantPriceLines)
                    {
                        bool qualified = true;
                        // A zero limit means that limit is not checked. Limits here are inclusive
                        // and always use the value including tax, whatever the contract's
                        // ThresholdValueType. Example: MinimumQuantity 5 with MaximumQuantity 0
                        // lets a line of quantity 5 through and rejects one of 4.
                        if (currentContract.MinimumQuantity != 0)
                            qualified = priceLine.Quantity >= currentContract.MinimumQuantity;
                        if (qualified && currentContract.MaximumQuantity != 0)
                            qualified = priceLine.Quantity <= currentContract.MaximumQuantity;
                        if (qualified && currentContract.MinimumValue != 0)
                            qualified = priceLine.ValueIncTax >= currentContract.MinimumValue;
                        if (qualified && currentContract.MaximumValue != 0)
                            qualified = priceLine.ValueIncTax <= currentContract.MaximumValue;
                        if (qualified)
                        {
                            // For all-product contracts the contract itself is passed as the
                            // contract price, and each line is priced on its own, without regard
                            // to the other lines.
                            var ret = priceGetter(priceLine.Product, priceLine.TaxCode, currentContract, priceLine.LevelPrice, priceLine.IgnoreContract);
                            var productPrice = new ProductPrice(priceLine.Product.Oid, priceLine.PriceLevelType, priceLine.PriceLevel, currentContract.Oid, ret.Price, ret.DiscountPercent, ret.DiscountValue, priceLine.Quantity, currentContract.MaximumQuantity, currentContract.MaximumValue, ret.FifoPrice, priceLine.IgnoreContract);
                            // Adds into the collection the caller passed in, which is also the
                            // return value, so prices already in it from earlier calls stay there.
                            productPrices.Add(priceGroup, productPrice);
                        }
                    }
                }
                else
                {
                    if (currentContract.CategoryContracts.Count > 0)
                    {
                        // Quantity-minimum and product-disabled entries never produce a price
                        // here. They are skipped in the same way as when the lines were copied.
                        foreach (var currentCategoryContract in currentContract.CategoryContracts.Where(c => c.ContractPriceType != ContractPriceType.QuantityMinimumRequired && c.ContractPriceType != ContractPriceType.QuantityMinimumOptional && c.ContractPriceType != ContractPriceType.ProductDisabled))
                        {
                            // Only copies made for this category carry it in ContractCategories,
                            // so each category entry sees just its own lines.
                            var relevantCategoryPriceLines = relevantPriceLines.Where(l => l.ContractCategories.Contains(currentCategoryContract.Category)).ToList();
                            if (currentCategoryContract.ContractPriceType == ContractPriceType.PriceLevel)
                            {
                                // For a price-level entry, products without that price level are
                                // dropped before the totals are taken.
                                relevantCategoryPriceLines = relevantCategoryPriceLines.Where(l => l.Product.ProductPriceLevels.Any(p => p.PriceLevel == currentCategoryContract.PriceLevel)).ToList();
                            }
                            //Category validations
                            bool validCategoryCombination = true;
                            // Category limits apply to the totals of all the category's lines, so
                            // pricing is all or nothing. With MinimumQuantity 10, lines of 4 and 7
                            // total 11, which passes, and both lines are priced. Lines of 4 and 5
                            // leave both unpriced.
                            if (currentCategoryContract.MinimumQuantity != 0)
                                validCategoryCombination = relevantCategoryPriceLines.Sum(l => l.Quantity) >= currentCategoryContract.MinimumQuantity;
                            if (validCategoryCombination && currentCategoryContract.MaximumQuantity != 0)
                                validCategoryCombination = relevantCategoryPriceLines.Sum(l => l.Quantity) <= currentCategoryContract.MaximumQuantity;
                            if (validCategoryCombination && currentCategoryContract.MinimumValue != 0)
                                validCategoryCombination = relevantCategoryPriceLines.Sum(l => l.ValueIncTax) >= currentCategoryContract.MinimumValue;
                            if (validCategoryCombination && currentCategoryContract.MaximumValue != 0)
                                validCategoryCombination = relevantCategoryPriceLines.Sum(l => l.ValueIncTax) <= currentCategoryContract.MaximumValue;
                            if (validCategoryCombination)
                            {
                                foreach (var priceLine in relevantCategoryPriceLines)
                                {
                                    var ret = priceGetter(priceLine.Product, priceLine.TaxCode, currentCategoryContract, priceLine.LevelPrice, priceLine.IgnoreContract);
                                    // In every branch, the limits stored on the price are those of
                                    // the outer contract, not those of the category or product
                                    // entry.
                                    var productPrice = new ProductPrice(priceLine.Product.Oid, priceLine.PriceLevelType, priceLine.PriceLevel, currentContract.Oid, ret.Price, ret.DiscountPercent, ret.DiscountValue, priceLine.Quantity, currentContract.MaximumQuantity, currentContract.MaximumValue, ret.FifoPrice, priceLine.IgnoreContract);
                                    productPrices.Add(priceGroup, productPrice);
                                }
                            }
                        }
                    }

                    if (currentContract.ProductContracts.Count > 0)
                    {
                        foreach (var currentProductContract in currentContract.ProductContracts.Where(p => p.ContractPriceType != ContractPriceType.QuantityMinimumRequired && p.ContractPriceType != ContractPriceType.QuantityMinimumOptional && p.ContractPriceType != ContractPriceType.ProductDisabled))
                        {
                            // Without a price level, every line of this contract is searched,
                            // including copies made for category entries.
                            var relevantProductPriceLines = relevantPriceLines;
                            if (currentProductContract.ContractPriceType == ContractPriceType.PriceLevel)
                            {
                                relevantProductPriceLines = relevantPriceLines.Where(l => l.Product.ProductPriceLevels.Any(p => p.PriceLevel == currentProductContract.PriceLevel)).ToList();
                            }

                            foreach (var priceLine in relevantProductPriceLines)
                            {
                                // Only the first line for this product is considered. The break
                                // runs after a failed check and after pricing alike, so a later
                                // line for the same product is never priced by this entry.
                                if (currentProductContract.Product == priceLine.Product.Oid)
                                {
                                    //Product validations (Specific Product)
                                    bool validProductCombination = true;
                                    // Product limits check this single line alone, inclusively,
                                    // and always use the value including tax.
                                    if (currentProductContract.MinimumQuantity != 0)
                                        validProductCombination = priceLine.Quantity >= currentProductContract.MinimumQuantity;
                                    if (validProductCombination && currentProductContract.MaximumQuantity != 0)
                                        validProductCombination = priceLine.Quantity <= currentProductContract.MaximumQuantity;
                                    if (validProductCombination && currentProductContract.MinimumValue != 0)
                                        validProductCombination = priceLine.ValueIncTax >= currentProductContract.MinimumValue;
                                    if (validProductCombination && currentProductContract.MaximumValue != 0)
                                        validProductCombination = priceLine.ValueIncTax <= currentProductContract.MaximumValue;

                                    if (!validProductCombination)
                                        break;

                                    var ret = priceGetter(priceLine.Product, priceLine.TaxCode, currentProductContract, priceLine.LevelPrice, priceLine.IgnoreContract);
                                    var productPrice = new ProductPrice(priceLine.Product.Oid, priceLine.PriceLevelType, priceLine.PriceLevel, currentContract.Oid, ret.Price, ret.DiscountPercent, ret.DiscountValue, priceLine.Quantity, currentContract.MaximumQuantity, currentContract.MaximumValue, ret.FifoPrice, priceLine.IgnoreContract);
                                    productPrices.Add(priceGroup, productPrice);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return productPrices;
        }

        /// <summary>
        /// Builds the tagged copies that the pricing pass relies on, in contract order. An empty
        /// contract collection gives an empty list.
        /// </summary>
        public static ICollection<PriceLine> GetContractPriceLines(ICollection<IContract> contracts, ICollection<PriceLine> originalPriceLines, Func<int, int, bool> categoryComparer)
        {
            var filteredPriceLines = new List<PriceLine>();
            foreach (var contract in contracts)
            {
                // Starts from all lines. The contract's manual discount filter may then keep only
                // products that allow sell price discounts, or only those that do not.
                var allowedPriceLines = originalPriceLines.Select(l => l);
                if (contract.ManualDiscountFilter == ManualDiscountFilter.AllowSellPriceDiscountsOnly)
                    allowedPriceLines = originalPriceLines.Where(l => l.Product.AllowSellPriceDiscounts);
                else if (contract.ManualDiscountFilter == ManualDiscountFilter.DontAllowSellPriceDiscountsOnly)
                    allowedPriceLines = originalPriceLines.Where(l => l.Product.AllowSellPriceDiscounts == false);

                var contractPriceLines = new PriceLineCollection();
                //Apply Contract to all Products
                if (contract.AllProducts)
                {
                    foreach (var priceLine in allowedPriceLines)
                    {
                        // The contract is checked as its own price entry, so its price type
                        // decides whether each product qualifies.
                        if (ValidateContract(contract, contract, priceLine.Product))
                        {
                            var newPriceLine = new PriceLine(priceLine.Product, priceLine.PriceLevelType, priceLine.PriceLevel, priceLine.LevelPrice, priceLine.Quantity, priceLine.ValueIncTax, priceLine.ValueExTax, priceLine.Ignored, priceLine.TaxCode, priceLine.IgnoreContract) { Contract = contract.Oid };
                            contractPriceLines.Add(newPriceLine);
                        }
                    }
                }
                else
                {
                    foreach (var priceLine in allowedPriceLines)
                    {
                        //For each category type
                        if (contract.CategoryContracts.Count > 0)
                        {
                            // Lines without a product or a category skip the category entries but
                            // still go on to the product entries below.
                            if (priceLine.Product?.Category != null)
                            {
                                foreach (var categoryContract in contract.CategoryContracts.Where(c =>
                                c.ContractPriceType != ContractPriceType.QuantityMinimumRequired &&
                                c.ContractPriceType != ContractPriceType.QuantityMinimumOptional &&
                                c.ContractPriceType != ContractPriceType.ProductDisabled))
                                {
                                    if (ValidateContract(contract, categoryContract, priceLine.Product))
                                    {
                                        // Each matching category entry yields its own copy tagged
                                        // with that category, so one line can be copied several
                                        // times.
                                        if (categoryComparer(categoryContract.Category, priceLine.Product.Category.Oid))
                                        {
                                            var newPriceLine = new PriceLine(priceLine.Product, priceLine.PriceLevelType, priceLine.PriceLevel, priceLine.LevelPrice, priceLine.Quantity, priceLine.ValueIncTax, priceLine.ValueExTax, priceLine.Ignored, priceLine.TaxCode, priceLine.IgnoreContract) { Contract = contract.Oid };
                                            newPriceLine.ContractCategories.Add(categoryContract.Category);
                                            contractPriceLines.Add(newPriceLine);
                                        }
                                    }
                                }
                            }
                        }

                        //For each product type
                        if (contract.ProductContracts.Count > 0)
                        {
                            foreach (var productContract in contract.ProductContracts.Where(p =>
                            p.ContractPriceType != ContractPriceType.QuantityMinimumRequired &&
                            p.ContractPriceType != ContractPriceType.QuantityMinimumOptional &&
                            p.ContractPriceType != ContractPriceType.ProductDisabled))
                            {
                                if (priceLine.Product != null && ValidateContract(contract, productContract, priceLine.Product))
                                {
                                    if (priceLine.Product.Oid == productContract.Product)
                                    {
                                        var newPriceLine = new PriceLine(priceLine.Product, priceLine.PriceLevelType, priceLine.PriceLevel, priceLine.LevelPrice, priceLine.Quantity, priceLine.ValueIncTax, priceLine.ValueExTax, priceLine.Ignored, priceLine.TaxCode, priceLine.IgnoreContract) { Contract = contract.Oid };
                                        contractPriceLines.Add(newPriceLine);
                                        // A line is copied at most once for product entries: for
                                        // the first entry that validates and names this product.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // If there are contract price lines
                if (contractPriceLines.Count > 0)
                {
                    // Combined limits run over every copy made for this contract, ignored ones
                    // included, so a line copied for two categories counts twice. Minimums are
                    // inclusive and maximums exclusive: with MaximumCombinedQuantity 10, a total
                    // of exactly 10 fails.
                    var successfulCombination = true;
                    //Combination validations
                    if (successfulCombination && contract.MinimumCombinedQuantity != 0)
                        successfulCombination = contractPriceLines.Sum(l => l.Quantity) >= contract.MinimumCombinedQuantity;
                    if (successfulCombination && contract.MaximumCombinedQuantity != 0)
                        successfulCombination = contractPriceLines.Sum(l => l.Quantity) < contract.MaximumCombinedQuantity;
                    // The contract's ThresholdValueType picks which value is summed: the value
                    // including tax for IncTax, otherwise the value excluding tax.
                    if (successfulCombination && contract.MinimumCombinedValue != 0)
                        successfulCombination = contractPriceLines.Sum(l => contract.ThresholdValueType == ThresholdValueType.IncTax ? l.ValueIncTax : l.ValueExTax) >= contract.MinimumCombinedValue;
                    if (successfulCombination && contract.MaximumCombinedValue != 0)
                        successfulCombination = contractPriceLines.Sum(l => contract.ThresholdValueType == ThresholdValueType.IncTax ? l.ValueIncTax : l.ValueExTax) < contract.MaximumCombinedValue;

                    if (successfulCombination)
                    {
                        // Ignored lines help reach the combined limits but are never passed on for
                        // pricing. For example, an ignored line of quantity 3 can lift a total of
                        // 7 to meet a minimum of 10, yet only the other lines are kept.
                        filteredPriceLines.AddRange(contractPriceLines.Where(l => l.Ignored == false));
                    }
                }
            }
            return filteredPriceLines;
        }

        /// <summary>
        /// Returns the value of the most specific contract entry for the product. It falls back to
        /// a fixed default when nothing matches or either argument is null.
        /// </summary>
        public static decimal GetContractValue(IContract contract, IProduct product, Func<int, int, bool> categoryComparer)
        {
            var value = new decimal(100000);
            if (contract != null && product != null)
            {
                if (contract.AllProducts)
                    value = contract.Value;
                else
                {
                    //For each category type
                    if (contract.CategoryContracts.Count > 0)
                    {
                        // Takes the first category entry the comparer accepts, whatever its price
                        // type.
                        var categoryContract = contract.CategoryContracts.FirstOrDefault(l => product.Category != null && categoryComparer(l.Category, product.Category.Oid));
                        if (categoryContract != null)
                        {
                            value = categoryContract.Value;
                        }
                    }

                    //For each product type
                    if (contract.ProductContracts.Count > 0)
                    {
                        // This is checked after the category entry, so a matching product entry
                        // overrides it. A category value of 10 and a product value of 5 give 5.
                        var productContract = contract.ProductContracts.FirstOrDefault(l => product.Oid == l.Product);
                        if (productContract != null)
                        {
                            value = productContract.Value;
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Decides from the entry's price type whether the entry may apply to the product.
        /// </summary>
        public static bool ValidateContract(IContract contract, IContractPrice contractPrice, IProduct product)
        {
            // Discount types need a product that allows sell price discounts. The exception is a
            // contract whose filter is DontAllowSellPriceDiscountsOnly, which lets discount types
            // through for any product.
            if (contractPrice.ContractPriceType == ContractPriceType.DiscountFromSellPercent || contractPrice.ContractPriceType == ContractPriceType.DiscountFromSellValue)
                return contract.ManualDiscountFilter == ManualDiscountFilter.DontAllowSellPriceDiscountsOnly || product.AllowSellPriceDiscounts;

            // Markup from cost applies only to products whose category is of the stock control
            // type.
            if (contractPrice.ContractPriceType == ContractPriceType.MarkupFromCost)
                return product.Category?.CategoryType == CategoryType.StockControlProducts;

            if (contractPrice.ContractPriceType == ContractPriceType.PriceLevel)
                return product.ProductPriceLevels.Any(l => l.PriceLevel == contractPrice.PriceLevel);

            // Any other price type applies to every product.
            return true;
        }
    }
}
