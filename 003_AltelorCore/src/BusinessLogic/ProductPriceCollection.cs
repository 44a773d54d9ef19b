/*
 * Keeps the single best price per product Oid, separately for the Sell and Credit groups. Every
 * new candidate for a product already held goes through Compare, which either lets a contract
 * price beat a non-contract one or else keeps the strictly lower discounted price. So the order in
 * which candidates are added only matters for ties, where the first one stays.
 */
using System.Collections.Generic;
using System.Linq;
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;

namespace Altelor.Core.BusinessLogic
{
    public class ProductPriceCollection
    {
        /// <summary>
        /// One entry per product Oid in each group.
        /// </summary>
        private readonly Dictionary<int, ProductPrice> sellPriceDictionary = new Dictionary<int, ProductPrice>();
        private readonly Dictionary<int, ProductPrice> creditPriceDictionary = new Dictionary<int, ProductPrice>();

        public ProductPriceCollection(bool contractPricePriority)
        {
            ContractPricePriority = contractPricePriority;
        }

        /// <summary>
        /// Each read builds a new list copy of the current values.
        /// </summary>
        public IList<ProductPrice> CreditPrices
        {
            get { return this.creditPriceDictionary.Values.ToList(); }
        }

        public IList<ProductPrice> SellPrices
        {
            get { return this.sellPriceDictionary.Values.ToList(); }
        }

        private bool ContractPricePriority { get;}

        /// <summary>
        /// The first price for a product is stored as given. Later ones replace it only when
        /// Compare returns true, and price groups other than Sell and Credit are ignored.
        /// </summary>
        public void Add(PriceGroup priceGroup, ProductPrice productPrice)
        {
            if (priceGroup == PriceGroup.Sell)
            {
                if (!this.sellPriceDictionary.ContainsKey(productPrice.Product))
                {
                    this.sellPriceDictionary[productPrice.Product] = productPrice;
                }
                else
                {
                    if (Compare(this.sellPriceDictionary[productPrice.Product], productPrice))
                    {
                        this.sellPriceDictionary[productPrice.Product] = productPrice;
                    }
                }
            }
            else if (priceGroup == PriceGroup.Credit)
            {
                if (!this.creditPriceDictionary.ContainsKey(productPrice.Product))
                {
                    this.creditPriceDictionary[productPrice.Product] = productPrice;
                }
                else
                {
                    if (Compare(this.creditPriceDictionary[productPrice.Product], productPrice))
                    {
                        this.creditPriceDictionary[productPrice.Product] = productPrice;
                    }
                }
            }
        }

        /// <summary>
        /// Merges another collection under the same rules, so each product ends with the better of
        /// the two prices.
        /// </summary>
        public void AddRange(ProductPriceCollection priceCollection)
        {
            foreach (var productPrice in priceCollection.SellPrices)
            {
                this.Add(PriceGroup.Sell, productPrice);
            }

            foreach (var productPrice in priceCollection.CreditPrices)
            {
                this.Add(PriceGroup.Credit, productPrice);
            }
        }

        /// <summary>
        /// Returns true when productPrice should replace persistedObject. With priority on, a
        /// contract price beats a non-contract price whatever the amounts. Otherwise, or when both
        /// or neither have a contract, only a strictly lower discounted price wins.
        /// </summary>
        public bool Compare(ProductPrice persistedObject, ProductPrice productPrice)
        {
            if (this.ContractPricePriority)
            {
                if ((persistedObject.Contract != null && productPrice.Contract == null) ||
                    (persistedObject.Contract == null && productPrice.Contract != null))
                    return productPrice.Contract != null;
            }

            return productPrice.GetPriceWithDiscount() < persistedObject.GetPriceWithDiscount();
        }

        /// <summary>
        /// Returns null when the product has no price in the requested group.
        /// </summary>
        public ProductPrice GetPrice(PriceGroup priceGroup, int product)
        {
            if (priceGroup == PriceGroup.Sell && this.sellPriceDictionary.ContainsKey(product))
            {
                return this.sellPriceDictionary[product];
            }

            if (priceGroup == PriceGroup.Credit && this.creditPriceDictionary.ContainsKey(product))
            {
                return this.creditPriceDictionary[product];
            }

            return null;
        }
    }
}
