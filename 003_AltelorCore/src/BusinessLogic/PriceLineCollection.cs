/*
 * A list of price lines that can also say whether any of them is for a given product Oid.
 */
using System.Collections.Generic;

namespace Altelor.Core.BusinessLogic
{
    public class PriceLineCollection : List<PriceLine>
    {
        /// <summary>
        /// A linear scan that stops at the first match and returns false for an empty list.
        /// </summary>
        public bool Contains(int product)
        {
            var result = false;
            foreach (var priceLine in this)
            {
                if (priceLine.Product.Oid == product)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }
}
