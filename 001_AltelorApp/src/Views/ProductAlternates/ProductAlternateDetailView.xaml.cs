/*
 * Code-behind for a scrolling, read-only panel whose grid labels show the selected alternate
 * identifier's ID, type and unit; UpdateBindings supplies all of its data.
 */
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ProductAlternates {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductAlternateDetailView : ScrollView, IDetailView{
		public ProductAlternateDetailView (){
			InitializeComponent ();
		}

		public Page Owner { get; set; }
		public string Title => "Product Alternate";
		public View View => this;
		public BaseViewModel ViewModel => null;

		public void PopulateToolbarItems(Page page) {

		}

		public void UpdateBindings(ProductAlternateViewModel productAlternateViewModel) {
			// The grid's labels bind to the selected item, not the whole view model; a null
			// argument throws here.
			GrdDetails.BindingContext = productAlternateViewModel.SelectedAlternateProductId;
			this.BindingContext = productAlternateViewModel;
		}

		public async Task UpdateBindings(BaseViewModel viewModel) {
			// Has no await, so it runs synchronously and returns a completed task.
			UpdateBindings(viewModel as ProductAlternateViewModel);
		}
	}
}
