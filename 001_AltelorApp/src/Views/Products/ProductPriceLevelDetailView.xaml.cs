/*
 * Code-behind for the price-level detail page, which shows whatever view model the caller passes
 * to it.
 */
using Altelor.App.ViewModel;
using Altelor.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Products
{
    public partial class ProductPriceLevelDetailView : ContentPage
    {
        public ProductPriceLevelDetailView()
        {
            InitializeComponent();
        }

        public void UpdateBindings(ProductPriceLevelViewModel productPriceLevelViewModel)
        {
            // The page's grid rebinds to this object's SelectedProductPriceLevel property, which
            // supplies every displayed value.
            BindingContext = productPriceLevelViewModel;
        }
    }
}
