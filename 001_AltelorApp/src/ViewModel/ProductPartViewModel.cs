/*
 * Backs the part list for one parent product. SelectedProduct names the parent, and
 * ExecuteLoadItemsCommand asks ProductPartHelper for its parts and swaps in a new ProductParts
 * collection. The chosen part lives in the shared SelectedObject. ProductDetailViewModel opens its
 * part view with this view model type.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class ProductPartViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept apart from SelectedObject, which holds the chosen part instead of the parent.
        /// </summary>
        private Product selectedProduct;
        private ObservableCollection<ProductPart> productParts = new ObservableCollection<ProductPart>();

        public ProductPartViewModel()
        {
            this.Title = "Product Part";
        }

        public ObservableCollection<ProductPart> ProductParts
        {
            get
            {
                return this.productParts;
            }
            set
            {
                this.productParts = value;
                this.OnPropertyChanged(nameof(ProductParts));
            }
        }
        /// <summary>
        /// Backed by the shared SelectedObject. Returns null when that object is not a ProductPart.
        /// </summary>
        public ProductPart SelectedProductPart
        {
            get
            {
                return this.SelectedObject as ProductPart;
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
            // With no parent product the call returns, and the previous parts list stays as it
            // was.
            if (this.SelectedProduct != null)
            {
                this.ProductParts = new ObservableCollection<ProductPart>(await ProductPartHelper.GetProductPartsAsync(this.SelectedProduct));
            }
        }
    }
}
