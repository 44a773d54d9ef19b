/*
 * Shows the product associations of one product in a Xamarin.Forms layout and plugs into a host
 * through IListView. The constructor binds a view model holding the product and navigation, tapped
 * associations are forwarded through OnSelected, and SearchList reloads items through that view
 * model.
 */
using System;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.Functions;
using Xamarin.Forms;
namespace Altelor.App.Views.ProductAssociations
{
    public partial class ProductAssociationListView : StackLayout, IListView
    {
        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }
        public string PageTitle => "Product Associations";
        public View View => this;
        public bool Initialized { get; set; }
        /// <summary>
        /// Yields null whenever BindingContext holds anything other than a
        /// ProductAssociationViewModel.
        /// </summary>
        private ProductAssociationViewModel ViewModel => BindingContext as ProductAssociationViewModel;
        object IListView.BindingContext => BindingContext;

        public ProductAssociationListView(Core.DataTransferObjects.App.Product product)
        {
            InitializeComponent();
            // The Navigation reference is copied into the view model once, at construction.
            BindingContext = new ProductAssociationViewModel
            {
                CurrentNavigation = Navigation,
                SelectedProduct = product
            };
        }
        public async Task OnAppearing()
        {
        }
        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            var item = args.Item as Core.DataTransferObjects.App.ProductAssociation;
            // Taps on items that are not ProductAssociation objects raise nothing.
            if (item != null)
                OnSelected?.Invoke(sender, new DataEventArgs<object>(item));
        }

        public void PopulateToolbarItems(Page page)
        {
        }
        public void RaiseSelectedItemChangedEvent()
        {
        }
        public async Task SearchList(string searchText, Core.DataTransferObjects.IKey key)
        {
            // The search text and key are not used; every call reloads the view model's items.
            await ViewModel.ExecuteLoadItemsCommand();
        }
    }
}
