/*
 * Holds the price level picked from the product's price list and notifies bindings when it
 * changes; ProductDetailViewModel loads those price levels ordered by PriceLevelIndex.
 */
using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    public class ProductPriceLevelViewModel : BaseViewModel
    {
        private ProductPriceLevel selectedProductPriceLevel;

        public ProductPriceLevelViewModel()
        {
            this.Title = "Product Pricing";
        }

        public ProductPriceLevel SelectedProductPriceLevel
        {
            get
            {
                return this.selectedProductPriceLevel;
            }
            set
            {
                this.selectedProductPriceLevel = value;
                this.OnPropertyChanged(nameof(SelectedProductPriceLevel));
            }
        }
    }
}
