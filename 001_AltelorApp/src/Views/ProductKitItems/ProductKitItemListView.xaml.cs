/*
 * Shows one product's kit items as a list view. The constructor binds a ProductKitItemViewModel
 * holding the product and this view's Navigation. Tapped rows are passed on through OnSelected,
 * and SearchList reloads the items through that view model.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Altelor.App.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Altelor.App.Views.ProductKitItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductKitItemListView : StackLayout, IListView
    {
        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }
        public string PageTitle => "Product Kit Items";
        public View View => this;
        public bool Initialized { get; set; }

        public ProductKitItemListView(Product product)
        {
            InitializeComponent();
            // The view model gets this view's Navigation and the product at construction, before
            // any load runs.
            BindingContext = new ProductKitItemViewModel()
            {
                CurrentNavigation = Navigation,
                SelectedProduct = product
            };
        }

        /// <summary>
        /// Reads the constructor's view model back from BindingContext; it gives null if the
        /// context is later set to another type.
        /// </summary>
        private ProductKitItemViewModel ViewModel => this.BindingContext as ProductKitItemViewModel;

        public async Task OnAppearing()
        {
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Rows that are not a KitItem become null here and raise no event.
            var item = args.Item as KitItem;
            if (item != null)
            {
                OnSelected?.Invoke(sender, new DataEventArgs<object>(item));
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
            // Awaits the view model's load command; neither the search text nor the key is passed
            // to it.
            await ViewModel.ExecuteLoadItemsCommand();
        }
    }
}
