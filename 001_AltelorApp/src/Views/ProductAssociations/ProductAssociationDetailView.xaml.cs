/*
 * Code-behind for a scrolling panel that shows one product association in a two-column label grid
 * and reports a fixed title to its host. The host passes in a view model: the grid binds to that
 * model's selected association, and the rest of the panel binds to the model itself.
 */
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Altelor.App.Views.Products;


namespace Altelor.App.Views.ProductAssociations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductAssociationDetailView : ScrollView, IDetailView
    {

        public ProductAssociationDetailView()
        {
            InitializeComponent();
        }


        #region IDetailView
        public Page Owner { get; set; }

        public string Title => "Product Association";

        public View View => this;

        /// <summary>
        /// Always null, so the host cannot read a view model back from this panel.
        /// </summary>
        public BaseViewModel ViewModel => null;

        public void PopulateToolbarItems(Page page)
        {

        }

        public void UpdateBindings(ProductAssociationViewModel productAssociationViewModel)
        {
            // The argument must be a non-null ProductAssociationViewModel.
            GrdDetails.BindingContext = productAssociationViewModel.SelectedProductAssociation;
            this.BindingContext = productAssociationViewModel;
        }
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            // The `as` cast yields null for any other view-model type.
            UpdateBindings(viewModel as ProductAssociationViewModel);
        }
        #endregion
    }
}
