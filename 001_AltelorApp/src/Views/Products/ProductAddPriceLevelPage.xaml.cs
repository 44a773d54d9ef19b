/*
 * Holds a ProductPriceLevel together with a price kept as text.
 */
using Altelor.Core.DataTransferObjects.App;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace Altelor.App.Views.Products
{
    public class ProductPriceLevelDisplay
    {
        public ProductPriceLevel ProductPriceLevel { get; set; }

        /// <summary>
        /// A string rather than a number; nothing here parses or checks it.
        /// </summary>
        public string ProductPrice { get; set; }
    }
}
