/*
 * Shows the product parts of one product as a Xamarin.Forms list that hosts can drive through
 * IListView. The constructor builds a ProductPartViewModel holding this view's Navigation and the
 * product, and every later call reads it back through ViewModel. Taps on product parts are passed
 * on through OnSelected, and SearchList reloads the items and shows StkNoData when none came back.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ProductParts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductPartListView : StackLayout, IListView
    {
        /// <summary>
        /// Raised only for taps whose item is a ProductPart, which is passed as the event data.
        /// </summary>
        public event EventHandler<DataEventArgs<object>> OnSelected;
        public ProductPartListView(Product product)
        {
            InitializeComponent();

            // The ViewModel property below depends on BindingContext staying a
            // ProductPartViewModel.
            BindingContext = new ProductPartViewModel
            {
                CurrentNavigation = Navigation,
                SelectedProduct = product
            };
        }

        public Xamarin.Forms.Page Page { get; set; }
        public string PageTitle { get { return "Product Parts"; } }
        public View View { get { return this; } }
        object IListView.BindingContext { get { return BindingContext; } }
        public bool Initialized { get; set; }

        /// <summary>
        /// The as cast gives null for any other BindingContext, which would make SearchList throw.
        /// </summary>
        private ProductPartViewModel ViewModel { get { return BindingContext as ProductPartViewModel; } }

        public async Task OnAppearing()
        {

        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            if (args.Item is ProductPart item)
                OnSelected?.Invoke(sender, new DataEventArgs<object>(item));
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
            // Runs after the load is awaited, so the no-data panel reflects the freshly loaded
            // ProductParts.
            StkNoData.IsVisible = !ViewModel.ProductParts.Any();
        }
    }
}
