/*
 * Searches and lists products from text typed into the search bar or from a scanned barcode. Every
 * search goes through SearchList, which reads the bar's text, toggles between the prompt panel and
 * the results panel, and loads products through the view model built in the constructor. On tablet
 * or desktop it then selects a product and may raise OnSelected, which reports the selected
 * Product to subscribers.
 */
using Microsoft.AppCenter.Analytics;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.App.ViewModel;

namespace Altelor.App.Views.Products
{
    public partial class ProductListView : StackLayout, IListView, IBarCodeHandler
    {
        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }

        public string PageTitle => "Products";

        public View View => this;

        /// <summary>
        /// Set true if the page does not need to be initialized after cached retrieval 
        ///  - e.g. was already initialized before it got cached.
        /// </summary>
        public bool Initialized { get; set; }

        private ProductListViewModel ViewModel => BindingContext as ProductListViewModel;

        public ProductListView()
        {
            InitializeComponent();
            // The view model is given this view's Navigation, so it can navigate from this view.
            BindingContext = new ProductListViewModel
            {
                CurrentNavigation = Navigation
            };
        }

        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            // SearchList reads its text from the search bar, not from its arguments, so the
            // barcode has to go into the bar first. Handled is set only after the search has
            // finished.
            SearchBar.Text = valueBag.Barcode;
            await SearchList(null, null);
            valueBag.Handled = true;
        }

        public async Task OnAppearing()
        {
            // Focus is only needed while the prompt is showing, which means no search text is
            // present yet.
            if (PromptSerachStackLayout.IsVisible)
            {
                // Awaits a short asynchronous pause before calling Focus instead of focusing at
                // once.
                await Task.Run(() => Task.Delay(1));
                SearchBar.Focus();
            }

        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // The tap arguments are ignored and the list's current SelectedItem is reported
            // instead.
            RaiseSelectedItemChangedEvent();
        }

        public void PopulateToolbarItems(Page page)
        {
            var toolbarItems = page.ToolbarItems;

            //Scan
            toolbarItems.Add(new ToolbarItem("Scan",
                                              ViewHelper.GetButtonPath("Barcode"),
                                              () =>
                                              {
                                                  DeviceHelper.CameraScan(page);
                                              }, ToolbarItemOrder.Secondary));

            //Refresh
            toolbarItems.Add(new ToolbarItem("Refresh List",
                                              ViewHelper.GetButtonPath("Refresh"),
                                              () =>
                                              {
                                                  ViewModel.RefreshListCommand.Execute(null);
                                              }, ToolbarItemOrder.Secondary));
        }

        public void RaiseSelectedItemChangedEvent()
        {
            if (OnSelected != null)
            {
                // Nothing is raised when the selection is null or is not a Product.
                if (ListProduct.SelectedItem is Product item)
                {
                    OnSelected(this, new DataEventArgs<object>(item));
                }
            }
        }

        public async Task SearchList(string searchText, IKey key)
        {
            if (SearchBar.Text != null)
            {
                // Leading backticks are removed and written back to the bar. For example, "``A12"
                // becomes "A12".
                SearchBar.Text = SearchBar.Text.TrimStart('`');
            }

            // The searchText parameter is always replaced by the bar's text.
            searchText = SearchBar.Text;

            DataStackLayout.IsVisible = !string.IsNullOrEmpty(searchText);
            // Exactly one of the two panels is visible. Empty text shows the prompt and skips
            // loading entirely.
            PromptSerachStackLayout.IsVisible = !DataStackLayout.IsVisible;

            if (!string.IsNullOrEmpty(searchText))
            {
                ViewModel.SearchText = searchText;

                StkNoData.IsVisible = false;

                //get the seacrh datas
                await ViewModel.ExecuteLoadItemsCommand();

                // If the load returns zero products, the no-data panel is shown and the list is
                // hidden.
                StkNoData.IsVisible = !ViewModel.Products.Any();
                ListProduct.IsVisible = !StkNoData.IsVisible;

                if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
                {
                    // With no key, the first product is selected. Otherwise the product whose Oid
                    // matches the key is selected, or null if none matches.
                    ListProduct.SelectedItem = key == null ? ViewModel.Products.FirstOrDefault() : ViewModel.Products.FirstOrDefault(l => l.Oid == key.Oid);
                    // A null Page counts as not being a master page.
                    if (Page?.IsMasterPage() ?? false)
                    {
                        RaiseSelectedItemChangedEvent();
                    }
                }
            }

        }
        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // Passing the current selection as the key keeps the same product selected after the
            // list reloads, provided it is still in the results.
            await SearchList(null, ListProduct.SelectedItem as IKey);
        }
    }


}
