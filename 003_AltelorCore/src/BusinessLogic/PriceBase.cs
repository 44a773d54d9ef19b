/*
 * Holds a price with an optional percent or fixed-value discount and a flag marking a price that
 * came from FIFO cost.
 */
namespace Altelor.Core.BusinessLogic
{
    public class PriceBase
    {
        public PriceBase(decimal price, decimal discountPercent, decimal discountValue, bool fifoPrice)
        {
            Price = price;
            DiscountPercent = discountPercent;
            DiscountValue = discountValue;
            FifoPrice = fifoPrice;
        }

        protected PriceBase()
        {
        }

        public decimal DiscountPercent { get; set; }

        public decimal DiscountValue { get; set; }

        public bool FifoPrice { get; set; }

        public decimal Price { get; set; }
    }
}
