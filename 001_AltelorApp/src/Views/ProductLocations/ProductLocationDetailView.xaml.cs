/*
 * Shows one product location read-only: after construction, callers call UpdateBindings with a
 * view model, which points the detail grid at that view model's selected location.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ProductLocations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductLocationDetailView : ScrollView
    {
        public ProductLocationDetailView()
        {
            InitializeComponent();
        }

        public void UpdateBindings(ViewModel.ProductLocationViewModel productLocationViewModel)
        {
            // The grid's field bindings resolve against the location itself, and a context set
            // directly on the grid is not replaced by the one the view passes down.
            this.GrdDetails.BindingContext = productLocationViewModel.SelectedProductLocation;
            this.BindingContext = productLocationViewModel;
        }
    }
}
