/*
 * Pairs location and quantity display strings with a Site and a ProductSite, as plain settable
 * properties without logic.
 */
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.Products
{
    public class ProductSiteDisplay
    {
        #region Properties
        public string LocationDisplay { get; set; }
        public string QuantityDisplay { get; set; }
        public Site Site { get; set; }
        public ProductSite ProductSite { get; set; }
        #endregion
    }
}
