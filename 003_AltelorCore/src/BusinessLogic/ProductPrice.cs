/*
 * A candidate price for one product, identified by Oid, with an optional contract, quantity and
 * caps. It turns a fixed discount value into a percent so that candidates can be compared by their
 * discounted each price.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;

namespace Altelor.Core.BusinessLogic
{
    public class ProductPrice : PriceBase
    {
        /// <summary>
        /// A contract-free candidate with no discount. Contract stays null, which
        /// ProductPriceCollection.Compare reads as having no contract.
        /// </summary>
        public ProductPrice(int product, PriceLevelType priceLevelType, IPriceLevel priceLevel, decimal price, decimal quantity, bool fifoPrice, bool ignoreContract)
                : base(price, 0, 0, fifoPrice)
        {
            Product = product;
            PriceLevelType = priceLevelType;
            PriceLevel = priceLevel;
            Quantity = quantity;
            IgnoreContract = ignoreContract;
        }

        public ProductPrice(int product, PriceLevelType priceLevelType, IPriceLevel priceLevel, int contract, decimal price, decimal discountPercent, decimal discountValue, decimal quantity, decimal maximumQuantity, decimal maximumValue, bool fifoPrice, bool ignoreContract)
            : base(price, discountPercent, discountValue, fifoPrice)
        {
            Product = product;
            PriceLevelType = priceLevelType;
            PriceLevel = priceLevel;
            Contract = contract;
            Quantity = quantity;
            MaximumQuantity = maximumQuantity;
            MaximumValue = maximumValue;
            IgnoreContract = ignoreContract;
        }

        /// <summary>
        /// Null means the price came from no contract. The second constructor always sets a value.
        /// </summary>
        public int? Contract { get; set; }

        public decimal MaximumQuantity { get; set; }

        public decimal MaximumValue { get; set; }

        public IPriceLevel PriceLevel { get; set; }

        public PriceLevelType PriceLevelType { get; set; }

        public int Product { get; set; }

        public decimal Quantity { get; set; }
        public bool IgnoreContract { get; set; }

        /// <summary>
        /// A non-zero DiscountValue overrides DiscountPercent and is spread over Price * Quantity.
        /// For example, Price 5, Quantity 4 and DiscountValue 2 give 20 before and 18 after, which
        /// is 10%. When Price * Quantity is zero, the stored percent is kept.
        /// </summary>
        public decimal GetDiscountPercent()
        {
            var discountPercent = this.DiscountPercent;  
            if (this.DiscountValue != 0)
            {
                var priceBeforeDiscount = this.Price * this.Quantity;
                var priceAfterDiscount = priceBeforeDiscount - this.DiscountValue;
                if (priceBeforeDiscount != 0)
                {
                    discountPercent = (1 - priceAfterDiscount / priceBeforeDiscount) * 100;
                }
            }

            return discountPercent;
        }

        /// <summary>
        /// For example, Price 5 at 10% gives 5 * 90 / 100 = 4.5.
        /// </summary>
        public decimal GetPriceWithDiscount()
        {
            return this.Price * (100 - this.GetDiscountPercent()) / 100;
        }
    }
}
