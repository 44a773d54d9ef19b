/*
 * A Xamarin Forms page for finding stock-control products by typed search or barcode scan. Both
 * paths run through SearchList, which strips leading backticks from the search bar text, passes it
 * to the view model, reloads items and shows a no-data panel when nothing matches. Tapping an item
 * raises OnSelected with that product.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Enumerations;
using Altelor.Core.Functions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductLookupView : ContentPage, IBarCodeHandler
    {
        public ProductLookupView()
        {
            InitializeComponent();

            BindingContext = new ProductLookupViewModel { CategoryType = CategoryType.StockControlProducts };

            Appearing += async (sender, e) =>
            {
                // Defers focusing until after the Appearing handler yields.
                await Task.Delay(1);
                SearchBar.Focus();
            };
        }

        public event EventHandler<DataEventArgs<Product>> OnSelected;

        public ProductLookupViewModel ViewModel =>
            BindingContext as ProductLookupViewModel;

        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            // SearchList ignores its searchText argument and rereads SearchBar.Text, so the
            // barcode must be written here first.
            SearchBar.Text = valueBag.Barcode?.TrimStart('`');

            await SearchList(null, ViewModel.SelectedObject);

            valueBag.Handled = true;
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            if (OnSelected == null)
                return;

            var view = sender as ListView;
            if (view == null)
                return;

            // A selected item that is not a Product is passed on as null.
            OnSelected(this, new DataEventArgs<Product>(view.SelectedItem as Product));
        }

        public async Task SearchList(string searchText, IKey selectedObject)
        {
            if (SearchBar.Text != null)
            {
                // For example "``A12" becomes "A12".
                SearchBar.Text = SearchBar.Text.TrimStart('`');
            }
            searchText = SearchBar.Text;

            ViewModel.SearchText = searchText;
            await ViewModel.ExecuteLoadItemsCommand();

            // Shown only when the reload returned no products.
            StkNoData.IsVisible = ViewModel.Products.Count == 0;
        }

        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            await SearchList((sender as SearchBar).Text, ViewModel.SelectedObject);
        }
    }
}
