/*
 * Shows the product locations for one product site in Xamarin.Forms, backed by a
 * ProductLocationViewModel that the constructor creates and stores as BindingContext. A tapped
 * ProductLocation is passed to OnSelected subscribers. SearchList reloads items through the view
 * model without using searchText or key.
 */
using System;
using System.Threading.Tasks;

using Altelor.App.ViewModel;

using Xamarin.Forms;
using Altelor.Core.Functions;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects;

namespace Altelor.App.Views.ProductLocations
{
    public partial class ProductLocationListView : StackLayout, IListView
    {

        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }

        public string PageTitle => "Product Locations";

        public View View => this;

        public bool Initialized { get; set; }

        /// <summary>
        /// Yields null if BindingContext holds anything else, in which case SearchList would throw.
        /// </summary>
        private ProductLocationViewModel ViewModel { get => BindingContext as ProductLocationViewModel; }

        public ProductLocationListView(ProductSite productSite)
        {
            InitializeComponent();
            
            // Bind the view model
            BindingContext = new ProductLocationViewModel
            {
                CurrentNavigation = Navigation,
                SelectedProductSite = productSite,
            };
        }

        public async Task OnAppearing()
        {
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Taps on items of other types raise nothing, and the original sender is forwarded to
            // handlers.
            if (args.Item is ProductLocation item)
            {
                OnSelected?.Invoke(sender, new DataEventArgs<object>(item));
            }
        }

        public void PopulateToolbarItems(Page page)
        {
            // n/a
        }

        public void RaiseSelectedItemChangedEvent()
        {
        }

        public async Task SearchList(string searchText, IKey key) 
        {
            await ViewModel.ExecuteLoadItemsCommand();
        }
    }
}
