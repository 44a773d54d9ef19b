using Altelor.App.Extensions;
using Altelor.App.ValidationRules;

using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.Commands;
using Altelor.Core.Services;

using Xamarin.Forms;
using Xamarin.Essentials;
using Altelor.Core.Secrets;
using AppStyles = Altelor.App.Extensions.Styles;
using Altelor.Core.Utils;
using Altelor.App.Services;

namespace Altelor.App.Views.Products
{
    /// <summary>
    /// Pairs a price level with its price already formatted as text, so a list can bind and show
    /// both without converting.
    /// </summary>
    public class ProductPriceLevelDisplay
    {
        public ProductPriceLevel ProductPriceLevel { get; set; }

        /// <summary>
        /// Holds display text, not a number.
        /// </summary>
        public string ProductPrice { get; set; }
    }
}
