/*
 * Backs the kit item list for one parent product. SelectedProduct names the parent, and
 * ExecuteLoadItemsCommand asks KitItemHelper for its kit items and swaps in a new ProductKitItems
 * collection. The row the user picks is held through the shared SelectedObject.
 * ProductDetailViewModel opens its kit item view with this view model type.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class ProductKitItemViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept apart from SelectedObject, which holds the chosen kit item instead of the parent.
        /// </summary>
        private Product selectedProduct;
        private ObservableCollection<KitItem> productKitItems = new ObservableCollection<KitItem>();

        public ProductKitItemViewModel()
        {
            this.Title = "Product Kit Item";
        }

        public ObservableCollection<KitItem> ProductKitItems
        {
            get
            {
                return this.productKitItems;
            }
            set
            {
                this.productKitItems = value;
                this.OnPropertyChanged(nameof(ProductKitItems));
            }
        }
        /// <summary>
        /// Backed by the shared SelectedObject. Returns null when that object is not a KitItem.
        /// </summary>
        public KitItem SelectedProductKitItem
        {
            get
            {
                return this.SelectedObject as KitItem;
            }
            set
            {
                this.SelectedObject = value;
            }
        }
        public Product SelectedProduct
        {
            get
            {
                return this.selectedProduct;
            }
            set
            {
                this.selectedProduct = value;
                this.OnPropertyChanged(nameof(SelectedProduct));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // With no parent product the call returns, and the previous list stays as it was.
            if (this.SelectedProduct != null)
            {
                this.ProductKitItems = new ObservableCollection<KitItem>(await KitItemHelper.GetKitItems(this.SelectedProduct));
            }
        }
    }
}
