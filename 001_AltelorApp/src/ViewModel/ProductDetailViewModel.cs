/*
 * Backs the product detail screen for the Product held in the shared SelectedObject.
 * LoadChildItems fills the sell unit and the price level, supplier and site lists from the local
 * database, pointing each child row back at the product. ShowRelatedViews turns a string command
 * parameter into a pushed page for one of the product's related lists. Both paths do nothing when
 * SelectedObject is not a Product, and navigation also needs CurrentNavigation to be set.
 */
using Altelor.App.Common;
using Altelor.App.Views.Notes;
using Altelor.App.Views.ProductAlternates;
using Altelor.App.Views.ProductAssociations;
using Altelor.App.Views.ProductKitItems;
using Altelor.App.Views.ProductParts;
using Altelor.App.Views.Products;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class ProductDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Built on the first read of ShowRelatedViews and reused after that.
        /// </summary>
        private Command showRelatedViews;
        private ObservableCollection<ProductPriceLevel> productPriceLevels = new ObservableCollection<ProductPriceLevel>();
        private ObservableCollection<ProductSupplier> productSuppliers = new ObservableCollection<ProductSupplier>();
        private ObservableCollection<ProductSite> productSites = new ObservableCollection<ProductSite>();

        public ProductDetailViewModel()
        {
            this.Title = "Product";
        }

        /// <summary>
        /// Null when SelectedObject is missing or is not a Product; both loading and navigation
        /// check for that before using it.
        /// </summary>
        public Product SelectedProduct
        {
            get
            {
                return this.SelectedObject as Product;
            }
        }
        public ObservableCollection<ProductPriceLevel> ProductPriceLevels
        {
            get
            {
                return this.productPriceLevels;
            }
            set
            {
                this.productPriceLevels = value;
                this.OnPropertyChanged(nameof(ProductPriceLevels));
            }
        }
        public ObservableCollection<ProductSupplier> ProductSuppliers
        {
            get
            {
                return this.productSuppliers;
            }
            set
            {
                this.productSuppliers = value;
                this.OnPropertyChanged(nameof(ProductSuppliers));
            }
        }
        public ObservableCollection<ProductSite> ProductSites
        {
            get
            {
                return this.productSites;
            }
            set
            {
                this.productSites = value;
                this.OnPropertyChanged(nameof(ProductSites));
            }
        }
        /// <summary>
        /// Opens the related list named by the parameter: Alternate, Association, KitItem, Part, Note or Image.
        /// </summary>
        public Command ShowRelatedViews
        {
            get
            {
                // A command parameter that is not a string arrives as null and, like an unknown
                // name, matches no case, so nothing is pushed.
                return this.showRelatedViews ?? (this.showRelatedViews = new Command(async (object view) => await this.ExecuteShowRelatedViews(view as string)));
            }
        }

        /// <summary>
        /// Reads the product's sell unit, price levels, suppliers and sites (with their Site) from the local database.
        /// </summary>
        public override async Task LoadChildItems()
        {
            // Read once into a local so every step below works on the same product, even if
            // SelectedObject changes during the awaits.
            var product = this.SelectedProduct;
            if (product != null)
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();
                product.DefaultSellUnit = await dbConnection.FindAsync<ProductUnit>(product.DefaultSellUnitOid);
                var priceLevels = await dbConnection.Table<ProductPriceLevel>().Where(l => l.ProductOid == product.Oid && !l.IsDeleted).ToListAsync();
                // Points each row's Product at the instance already in memory instead of loading
                // it again.
                priceLevels.ForEach(l => l.Product = product);
                this.ProductPriceLevels = new ObservableCollection<ProductPriceLevel>(priceLevels.OrderBy(l => l.PriceLevelIndex));

                var suppliers = await dbConnection.Table<ProductSupplier>().Where(l => l.ProductOid == product.Oid && !l.IsDeleted).ToListAsync();
                suppliers.ForEach(l => l.Product = product);
                // Primary suppliers come first, because descending order on a bool puts true
                // before false; ties are ordered by SupplierId. For example, a primary supplier
                // with the highest SupplierId still comes before every non-primary one.
                this.ProductSuppliers = new ObservableCollection<ProductSupplier>(suppliers.OrderByDescending(l => l.IsPrimary).ThenBy(l => l.SupplierId));

                var sites = await dbConnection.Table<ProductSite>().Where(l => l.ProductOid == product.Oid && !l.IsDeleted).ToListAsync();
                foreach (var site in sites)
                {
                    site.Product = product;
                    // Resolves each row's Site by key, one awaited lookup after another; rows
                    // whose Site stays null are dropped by the filter below.
                    site.Site = await DatabaseHelper.GetObjectByKey<Site>(dbConnection, site.SiteOid);
                }
                // Dropping rows without a Site also keeps the SiteID ordering from dereferencing
                // null.
                this.ProductSites = new ObservableCollection<ProductSite>(sites.Where(l => l.Site != null).OrderBy(l => l.Site.SiteID));
            }
        }

        /// <summary>
        /// Needs both a product and a navigation stack; the view name is matched case-sensitively
        /// against the fixed cases below.
        /// </summary>
        private async Task ExecuteShowRelatedViews(string view)
        {
            var product = this.SelectedProduct;
            if (product == null || this.CurrentNavigation == null)
            {
                return;
            }

            Page page = null;
            switch (view)
            {
                case "Alternate":
                    // Each list-based case pairs a detail view type and a view model type with a
                    // list view built for this product, and passes null as the second argument.
                    page = ViewHelper.GeneratePage<ProductAlternateDetailView, ProductAlternateViewModel>(new AlternateProductIDListView(product), null);
                    break;
                case "Association":
                    page = ViewHelper.GeneratePage<ProductAssociationDetailView, ProductAssociationViewModel>(new ProductAssociationListView(product), null);
                    break;
                case "KitItem":
                    page = ViewHelper.GeneratePage<ProductKitItemDetailView, ProductKitItemViewModel>(new ProductKitItemListView(product), null);
                    break;
                case "Part":
                    page = ViewHelper.GeneratePage<ProductPartDetailView, ProductPartViewModel>(new ProductPartListView(product), null);
                    break;
                case "Note":
                    page = ViewHelper.GeneratePage<NoteDetailView, NoteViewModel>(new NoteListView(product), null);
                    break;
                case "Image":
                    // The image page is built directly around the product instead of through
                    // GeneratePage.
                    page = new Views.Products.ProductImage(product);
                    break;
            }

            // Null here means the name matched no case, so the call ends without navigating.
            if (page != null)
            {
                await this.CurrentNavigation.PushAsync(page);
            }
        }
    }
}
