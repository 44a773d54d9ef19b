/*
 * Lists product labels through a ProductLabelListViewModel that the constructor creates. Tapping a
 * label opens an edit page for it through ViewHelper. The "New" toolbar button first passes a new
 * label, dated now, to CreateOrUpdate and then pushes an edit view for it. Searching only reloads
 * the list through the view model. Both navigation paths go through the Page property, so it must
 * be set before these actions.
 */
using System;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ProductLabels
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductLabelListView : StackLayout, IListView
	{
		public ProductLabelListView()
		{
			InitializeComponent();
			// The view model gets this view's own Navigation, while the edit pages are pushed on
			// Page.Navigation.
			BindingContext = new ProductLabelListViewModel() { CurrentNavigation = Navigation };
		}

        public event EventHandler<Core.Functions.DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }
		public string PageTitle { get { return "Product Labels"; } }
		public View View { get { return this; } }
		public bool Initialized { get; set; }

        private ProductLabelListViewModel ViewModel
        {
            // Returns null if BindingContext is replaced by another type, and SearchList would
            // then throw.
            get { return BindingContext as ProductLabelListViewModel; }
        }

		public async Task OnAppearing()
		{
        }

        public async void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            var item = args.Item as ProductLabel;

            // Taps on items that are not ProductLabel objects are ignored.
            if (item != null)
            {
                try
                {
                    var viewModel = new ProductLabelEditViewModel();
                    Page newPage = ViewHelper.GenerateDetailPage<ProductLabelEditView>(item, Page.Navigation, viewModel);
                    await Page.Navigation.PushAsync(newPage, true);
                }
                catch (Exception ex) { AltelorMaster.ShowErrorMessage(ex); }
            }
        }

        public void PopulateToolbarItems(Page page)
        {
            page.ToolbarItems.Add(
                new ToolbarItem(
                     "New",
                     ViewHelper.GetButtonPath("Add"),
                     async () =>
                     {
                         // Errors from saving or navigating are shown to the user instead of
                         // escaping the async lambda.
                         try { await NewProductLabel(); }
                         catch (Exception ex) { AltelorMaster.ShowErrorMessage(ex); }
                     },
                     ToolbarItemOrder.Primary,
                     0
                )
            );
        }

        public void RaiseSelectedItemChangedEvent()
        {
        }

        /// <summary>
        /// Both arguments are unused, so every search reloads the whole list.
        /// </summary>
        public async Task SearchList(string searchText, IKey key)
        {
            await ViewModel.ExecuteLoadItemsCommand();
        }

        private async Task NewProductLabel()
        {
            // Without a current site the button does nothing.
            if (await BusinessLogic.SiteHelper.GetCurrentSite() != null)
            {
                var viewModel = new ProductLabelEditViewModel();

                var productLabel = new ProductLabel() { Date = DateTime.Now };
                // This call is awaited before the edit view is built, so it finishes before
                // editing starts.
                await BusinessLogic.ProductLabelHelper.CreateOrUpdate(productLabel);
                viewModel.SelectedObject = productLabel;
                ProductLabelEditView productLabelEditView = new ProductLabelEditView(viewModel);

                await Page.Navigation.PushAsync(productLabelEditView, true);
            }
        }
	}
}
