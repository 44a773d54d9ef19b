/*
 * Backs the product site detail screen. ShowProductLocationCommand pushes a page that wraps a
 * ProductLocationListView for the selected site and loads that list on its first appearance. Each
 * tapped row pushes a location detail page on top. Nothing happens without both a site and a
 * navigation stack.
 */
using Altelor.App.Views.ProductLocations;
using Altelor.Core.DataTransferObjects.App;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class ProductSiteDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Built on the first read and reused after that.
        /// </summary>
        private Command showProductLocationCommand;
        private ProductSite selectedProductSite;

        public ProductSiteDetailViewModel()
        {
            this.Title = "Product Site";
        }

        public ProductSite SelectedProductSite
        {
            get
            {
                return this.selectedProductSite;
            }
            set
            {
                this.selectedProductSite = value;
                this.OnPropertyChanged(nameof(SelectedProductSite));
            }
        }
        public Command ShowProductLocationCommand
        {
            get
            {
                return this.showProductLocationCommand ?? (this.showProductLocationCommand = new Command(async () => await this.ExecuteShowProductLocationCommand()));
            }
        }

        /// <summary>
        /// Pushes the site's bin locations; tapping one pushes its read-only detail.
        /// </summary>
        private async Task ExecuteShowProductLocationCommand()
        {
            if (this.SelectedProductSite == null || this.CurrentNavigation == null)
            {
                return;
            }

            var listView = new ProductLocationListView(this.SelectedProductSite);
            // The list view supplies both the page content and the title, then gets the page back
            // through its Page property.
            var page = new ContentPage { Content = listView.View, Title = listView.PageTitle };
            listView.Page = page;
            listView.OnSelected += async (sender, e) =>
            {
                var detailView = new ProductLocationDetailView();
                // Each tap builds a new view model bound to the list page's own navigation, so the
                // detail is pushed on top of the list; row data that is not a ProductLocation
                // gives a null SelectedProductLocation.
                detailView.UpdateBindings(new ProductLocationViewModel { CurrentNavigation = page.Navigation, SelectedProductSite = this.SelectedProductSite, SelectedProductLocation = e.Data as ProductLocation });
                await page.Navigation.PushAsync(new ContentPage { Content = detailView, Title = "Product Location" });
            };
            page.Appearing += async (sender, e) =>
            {
                try
                {
                    // Initialized is set only after a successful search, so returning from a
                    // detail page does not reload the list, while a failed first load is retried
                    // on the next appearance.
                    if (!listView.Initialized)
                    {
                        await listView.SearchList(string.Empty, null);
                        listView.Initialized = true;
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are shown here because an async event handler has no caller to pass
                    // them to.
                    Views.AltelorMaster.ShowErrorMessage(ex);
                }
            };
            // The handlers are attached before the push, so the first Appearing already triggers
            // the load.
            await this.CurrentNavigation.PushAsync(page);
        }
    }
}
