/*
 * Shows a product's alternate IDs inside a StackLayout. The constructor binds a
 * ProductAlternateViewModel that holds the product and this view's navigation. SearchList reloads
 * items through that view model and shows the no-data panel when none come back. Tapping an
 * AlternateProductID raises OnSelected.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.App.Common;
using Altelor.Core.Functions;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.Products
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AlternateProductIDListView : StackLayout, IListView
    {

        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }

        public string PageTitle => "Product Alternate IDs";

        public View View => this;

        public bool Initialized { get; set; } = false;

        /// <summary>
        /// Returns null if BindingContext is later replaced by another type, so SearchList depends
        /// on the constructor's assignment staying in place.
        /// </summary>
        private ProductAlternateViewModel ViewModel => BindingContext as ProductAlternateViewModel;

        public AlternateProductIDListView (Core.DataTransferObjects.App.Product product)
		{
			InitializeComponent ();

            BindingContext = new ProductAlternateViewModel
            {
                CurrentNavigation = this.Navigation,
                SelectedProduct = product

            };
        }

        public async Task OnAppearing()
        {
           
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Taps on items of any other type are ignored and raise nothing.
            if (args.Item is AlternateProductID entity)
            {
                OnSelected?.Invoke(sender, new DataEventArgs<dynamic>(entity));
            }
        }

        public void PopulateToolbarItems(Page page)
        {

        }

        public void RaiseSelectedItemChangedEvent()
        {

        }

        public async Task SearchList(string searchText, IKey key)
        {
            await ViewModel.ExecuteLoadItemsCommand();

            // Checked only after the load is awaited, so an empty freshly loaded collection shows
            // the no-data panel.
            StkNoData.IsVisible = !ViewModel.AlternateProductIDs.Any();
        }
    }
}
