/*
 * Holds a product site, the product locations fetched for it and one chosen location.
 * ExecuteLoadItemsCommand needs SelectedProductSite to be set. ProductSiteDetailViewModel also
 * builds an instance for each tapped row and fills SelectedProductSite and SelectedProductLocation
 * directly for the detail page.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class ProductLocationViewModel : BaseViewModel
    {
        /// <summary>
        /// Input to the load; changing it does not reload ProductLocations by itself.
        /// </summary>
        private ProductSite selectedProductSite;
        /// <summary>
        /// Set from a tapped list row; it is null when the row data is not a ProductLocation.
        /// </summary>
        private ProductLocation selectedProductLocation;
        private ObservableCollection<ProductLocation> productLocations = new ObservableCollection<ProductLocation>();

        public ProductLocationViewModel()
        {
            this.Title = "Product Locations";
        }

        public ObservableCollection<ProductLocation> ProductLocations
        {
            get
            {
                return this.productLocations;
            }
            set
            {
                this.productLocations = value;
                this.OnPropertyChanged(nameof(ProductLocations));
            }
        }
        public ProductSite SelectedProductSite
        {
            get
            {
                return this.selectedProductSite;
            }
            set
            {
                this.selectedProductSite = value;
                this.OnPropertyChanged(nameof(SelectedProductSite));
            }
        }
        public ProductLocation SelectedProductLocation
        {
            get
            {
                return this.selectedProductLocation;
            }
            set
            {
                this.selectedProductLocation = value;
                this.OnPropertyChanged(nameof(SelectedProductLocation));
            }
        }

        /// <summary>
        /// Asks the server for the product's locations at the selected site.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            // Without a site the call returns quietly and leaves the current list in place.
            if (this.SelectedProductSite != null)
            {
                var productLocations = await ProductLocationHelper.GetProductLocationsAsync(this.SelectedProductSite);
                // The whole result replaces the collection, so one change notification rebinds the
                // list.
                this.ProductLocations = new ObservableCollection<ProductLocation>(productLocations);
            }
        }
    }
}
