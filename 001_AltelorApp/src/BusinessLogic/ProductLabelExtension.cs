/*
 * Turns a product label line into its list display item.
 */
using System.Threading.Tasks;
using Altelor.App.Views.ProductLabels;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Extension methods that turn product label lines into list display items.
    /// </summary>
    public static class ProductLabelExtension
    {
        /// <summary>
        /// Completes at once. G29 drops trailing zeros, so a Quantity of 3.50 gives "3.5 labels",
        /// or "3.5 labels of B" with barcode B. An empty or null barcode leaves the suffix off.
        /// </summary>
        public static Task<ProductLabelLineDisplay> ToDisplay(this ProductLabelLine line)
        {
            return Task.FromResult(new ProductLabelLineDisplay
            {
                ProductLabelLine = line,
                Text = line.ProductID,
                Detail = string.IsNullOrEmpty(line.Barcode) ? $"{line.Quantity:G29} labels" : $"{line.Quantity:G29} labels of {line.Barcode}"
            });
        }
    }
}
