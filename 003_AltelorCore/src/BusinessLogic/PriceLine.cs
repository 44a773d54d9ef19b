/*
 * Holds one product's summed purchase figures as built by BuyPriceHelper.GetPriceLines: the
 * inc-tax each price, absolute quantity, total values and tax code.
 */
using System.Collections.Generic;
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;

namespace Altelor.Core.BusinessLogic
{
    public class PriceLine
    {
        public IList<int> ContractCategories { get; } = new List<int>();

        public PriceLine(IProduct product, PriceLevelType priceLevelType, IPriceLevel priceLevel, decimal levelPrice, decimal quantity, decimal valueIncTax, decimal valueExTax, bool ignored, ITaxCode taxCode, bool ignoreContract)
        {
            Product = product;
            PriceLevelType = priceLevelType;
            PriceLevel = priceLevel;
            LevelPrice = levelPrice;
            Quantity = quantity;
            ValueIncTax = valueIncTax;
            ValueExTax = valueExTax;
            // Set true only when every source line was manual or replaced. LevelPrice is then 0
            // and the values carry the price.
            Ignored = ignored;
            TaxCode = taxCode;
            IgnoreContract = ignoreContract;
        }

        public int Contract { get; set; }

        public bool Ignored { get; set; }

        public decimal LevelPrice { get; set; }

        public IPriceLevel PriceLevel { get; set; }

        public PriceLevelType PriceLevelType { get; set; }

        public IProduct Product { get; set; }

        public decimal Quantity { get; set; }

        public ITaxCode TaxCode { get; set; }

        public decimal ValueExTax { get; set; }

        public decimal ValueIncTax { get; set; }
        public bool IgnoreContract { get; set; }
    }
}
