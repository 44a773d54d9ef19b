/*
 * Shows one product's image. The constructor passes the product's Oid and ProductID to a new view
 * model, and each time the page appears it awaits that view model's load and shows the result.
 */
using System;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Products
{
    public partial class ProductImage
    {
        public ProductImage(Product product)
        {
            InitializeComponent();
            BindingContext = new ProductImageViewModel
            {
                SelectedProduct = product.Oid,
                SelectedProductId = product.ProductID
            };

            Appearing += async (sender, e) =>
            {
                try
                {
                    ProductImageLabel.Source = await ViewModel.ExecuteLoadItemsCommand();
                    // A null source means no image was returned, so the placeholder label is shown
                    // instead.
                    NoImageLabel.IsVisible = ProductImageLabel.Source == null;
                }
                catch (Exception exception)
                {
                    // Load failures go to the shared error display, so they do not escape the
                    // async event handler.
                    AltelorMaster.ShowErrorMessage(exception);
                }
            };
        }

        private ProductImageViewModel ViewModel => BindingContext as ProductImageViewModel;
    }
}
