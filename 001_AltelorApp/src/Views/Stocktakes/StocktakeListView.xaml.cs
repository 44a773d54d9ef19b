/*
 * Lists stocktakes in a Xamarin.Forms layout backed by a StocktakeListViewModel, and turns taps
 * and toolbar actions into page navigation. A tapped stocktake opens an edit page or a read-only
 * detail page depending on its status. The New action builds and saves a stocktake for the current
 * site before opening it for editing, and Refresh downloads site data again. Navigation goes
 * through the Page property, so the host must set it before any tap or toolbar action.
 */
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Altelor.App.ViewModel;
using Altelor.Core.Functions;
using Altelor.Core.DataTransferObjects;
using Altelor.App.Common;
using Acr.UserDialogs;
using Altelor.App.BusinessLogic;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using Xamarin.Essentials;

namespace Altelor.App.Views.Stocktakes
{
    /// <summary>
    /// Holds two display strings together with the StocktakeLine they describe.
    /// </summary>
    public class StocktakeLineDisplay
    {
        public string Text { get; set; }
        public string Detail { get; set; }
        public StocktakeLine StocktakeLine { get; set; }
    }

    public partial class StocktakeListView : StackLayout, IListView
    {
        public StocktakeListView()
        {
            InitializeComponent();
            // The view model is given this view's own Navigation, while taps and toolbar actions
            // push pages through Page.Navigation instead.
            BindingContext = new StocktakeListViewModel
            {
                CurrentNavigation = this.Navigation
            };
        }

        public event EventHandler<DataEventArgs<object>> OnSelected;

        public Page Page { get; set; }
        public string PageTitle => "Stocktakes";
        public View View => this;

        public bool Initialized { get; set; }

        object IListView.BindingContext => BindingContext;

        /// <summary>
        /// Because this uses an as cast, it is null whenever BindingContext holds some other type.
        /// </summary>
        private StocktakeListViewModel ViewModel => BindingContext as StocktakeListViewModel;

        public async Task OnAppearing()
        {
        }

        public async void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Tapped items that are not Stocktake objects become null and are ignored.
            var stocktake = args.Item as Stocktake;

            if (stocktake != null)
            {
                try
                {
                    // Only counts still in Counting status open for editing; every other status opens
                    // the read-only detail view.
                    if (stocktake.Status == StocktakeStatus.Counting)
                    {
                        var viewModel = new StocktakeEditViewModel();
                        // The edit page is built through ViewHelper with the tapped stocktake and
                        // a fresh view model, whereas NewStocktake constructs StocktakeEditView
                        // directly.
                        var page = Altelor.App.Common.ViewHelper.GenerateDetailPage<StocktakeEditView>(stocktake, Page.Navigation, viewModel);
                        await Page.Navigation.PushAsync(page, true);
                    }
                    else
                    {
                        var view = new StocktakeDetailView(new StocktakeDetailViewModel { SelectedObject = stocktake });
                        await Page.Navigation.PushAsync(view, true);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from building or pushing either page are shown to the user instead of
                    // escaping this async void handler.
                    AltelorMaster.ShowErrorMessage(ex);
                }
            }
        }

        public void PopulateToolbarItems(Page page)
        {
            var items = page.ToolbarItems;

            items.Add(new ToolbarItem("New", Common.ViewHelper.GetButtonPath("Add"), async () => await NewStocktake(), ToolbarItemOrder.Primary));
            items.Add(new ToolbarItem("Refresh", Common.ViewHelper.GetButtonPath("Refresh"), async () => await Refresh(), ToolbarItemOrder.Primary));
        }
        public void RaiseSelectedItemChangedEvent()
        {
        }
        public async Task SearchList(string searchText, IKey key)
        {
            // searchText and key are not used, so every search reloads the whole list.
            await ViewModel.ExecuteLoadItemsCommand();
        }


        private async Task NewStocktake()
        {
            var site = await SiteHelper.GetCurrentSite();


            if (site != null)
            {
                // Counts can only start on the device once the site has left None mode; until
                // then the user is told to start one first.
                if(site.StocktakeMode != StocktakeMode.None)
                {
                    StocktakeEditViewModel viewModel = new StocktakeEditViewModel();
                    // A ClearStock_System site always gets Adhoc clear-stock mode, and any other
                    // non-None mode copies the site's own ClearStockMode. Date is taken from the
                    // device's local clock.
                    var stocktake = new Stocktake { Date = DateTime.Now, ClearStockMode = (site.StocktakeMode == StocktakeMode.ClearStock_System ? Core.Portable.Enumerations.ClearStockMode.Adhoc : site.ClearStockMode) };
                    // The first two characters of the device name form the user part of the
                    // reference. A device name shorter than two characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    var user = DeviceInfo.Name.Substring(0, 2);
                    var reference = StocktakeHelper.GetReferenceNumber(site.SiteID, user);

                    stocktake.ReferenceNumber = reference;
                    // The stocktake is saved before the editor opens, so it is stored even if the
                    // user leaves the page without making changes.
                    await StocktakeHelper.CreateOrUpdate(stocktake);
                    viewModel.SelectedObject = stocktake;

                    StocktakeEditView view = new StocktakeEditView(viewModel);
                    await Page.Navigation.PushAsync(view, true);
                }
                else
                {
                    UserDialogs.Instance.Alert($"Please start stocktake in Altelor before proceeding");
                }

            }
            else
            {
                UserDialogs.Instance.Alert($"Unable to determine the current site. Try logging out and back into the Altelor Mobile app. Contact Altelor support if further assistance is required.");
                return;
            }
        }

        private static async Task Refresh()
        {
            // Refresh downloads site data again rather than reloading the list through the view
            // model.
            await SiteHelper.DownloadAsync(true, true, true);
        }
    }
}
