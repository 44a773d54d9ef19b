/*
 * Shows one supplier record read-only; the page stays empty until UpdateBindings points its grid's
 * bindings at the view model's selected record.
 */
using Altelor.App.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Products
{
    public partial class ProductSupplierDetailView : ContentPage
    {
        public ProductSupplierDetailView()
        {
            InitializeComponent();
        }

        public void UpdateBindings(ProductSupplierViewModel productSupplierViewModel)
        {
            // Replaces the grid's context, so calling again with another selection refreshes every
            // bound field.
            GrdDetails.BindingContext = productSupplierViewModel.SelectedProductSupplier;
        }
    }
}
