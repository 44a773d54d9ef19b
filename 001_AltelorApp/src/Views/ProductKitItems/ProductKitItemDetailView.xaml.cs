/*
 * Presents one kit component in a scrollable grid. Fields inside the grid bind to the selected kit
 * item, while the view as a whole binds to the view model passed to it.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Xamarin.Forms;

namespace Altelor.App.Views.ProductKitItems
{
    public partial class ProductKitItemDetailView : ScrollView, IDetailView
    {
        public ProductKitItemDetailView()
        {
            InitializeComponent();
        }

        public Page Owner { get; set; }

        public string Title => "Product Kit Item";

        public View View => this;

        public BaseViewModel ViewModel => null;

        public void PopulateToolbarItems(Page page)
        {
            
        }

        public void UpdateBindings(ProductKitItemViewModel productKitItemViewModel)
        {
            // Setting the grid's context directly means the view-level context set next does not
            // replace it, so the kit and component labels keep reading the selected item.
            GrdDetails.BindingContext = productKitItemViewModel.SelectedProductKitItem;
            BindingContext = productKitItemViewModel;
        }

        public async System.Threading.Tasks.Task UpdateBindings(BaseViewModel viewModel)
        {
            // Nothing is awaited, so the returned task is already complete when it is returned.
            UpdateBindings(viewModel as ProductKitItemViewModel);
        }
    }
}
