/*
 * Shows one selected product part in a scrolling panel; the screen passes in its view model, and
 * the grid binds to that model's selected part while the panel itself binds to the whole view
 * model.
 */
using Altelor.Core;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Altelor.App.Views.ProductParts
{
    public partial class ProductPartDetailView : ScrollView, IDetailView
    {
        public ProductPartDetailView()
        {
            InitializeComponent();   
        }

        /// <summary>
        ///  scroll view cna't be parent
        /// </summary>
        public Page Owner { get; set; }

        /// <summary>
        /// No Interested
        /// </summary>
        public string Title => "Product Page";

        public View View => this;

        public BaseViewModel ViewModel => null;
        /// <summary>
        /// No Interested
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
        }

        public void UpdateBindings( ProductPartViewModel productPartViewModel)
        { 
            // The grid gets the part as its own context, so its ProductName bindings read from the
            // part rather than from the view model.
            GrdDetails.BindingContext = productPartViewModel.SelectedProductPart;
            this.BindingContext = productPartViewModel;
        }
       
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            // A null or non-ProductPartViewModel argument becomes null here, and reading
            // SelectedProductPart then throws NullReferenceException.
            UpdateBindings(viewModel as ProductPartViewModel);
        }    
    }
}
