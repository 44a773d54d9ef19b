/*
 * Holds the supplier row picked on the product screen and notifies bindings when it changes;
 * ProductDetailViewModel lists those suppliers primary first, then by SupplierId.
 */
using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    public class ProductSupplierViewModel : BaseViewModel
    {
        private ProductSupplier selectedProductSupplier;

        public ProductSupplierViewModel()
        {
            this.Title = "Product Supplier";
        }

        public ProductSupplier SelectedProductSupplier
        {
            get
            {
                return this.selectedProductSupplier;
            }
            set
            {
                this.selectedProductSupplier = value;
                this.OnPropertyChanged(nameof(SelectedProductSupplier));
            }
        }
    }
}
