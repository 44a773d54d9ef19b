/*
 * A Xamarin.Forms panel lists purchase receipts through its own view model and reports the tapped
 * receipt through OnSelected. It also adds Filter and Refresh List toolbar items to a host page.
 * Filter names come from the StockPutAwayFilter enum, and picking one reruns SearchList.
 * SearchList reloads the view model and, on tablet or desktop, reselects a receipt. RefreshList
 * runs the transaction queue, downloads receipts and searches again.
 */
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Altelor.App.Common;
using Altelor.Core.Functions;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.App.ViewModel;
using Altelor.App.Enumerations;
using Altelor.App.BusinessLogic;
using System.Linq;

namespace Altelor.App.Views.PurchaseReceipts
{
	public partial class PurchaseReceiptListView : StackLayout, IListView
    {
        /// <summary>
        /// Static, so one flag is shared by every instance: 0 means idle and 1 means a refresh is
        /// running. It is an int so Interlocked.CompareExchange can work on it.
        /// </summary>
        private static int refreshListLock = 0;

        public event EventHandler<DataEventArgs<object>> OnSelected;
        public Page Page { get; set; }
        private PurchaseReceiptListViewModel ViewModel => BindingContext as PurchaseReceiptListViewModel;
        public string PageTitle { get => "Stock Put Away"; }
        public View View => this;
        public bool Initialized { get; set; }
        object IListView.BindingContext => BindingContext;

        public PurchaseReceiptListView()
		{
			InitializeComponent();

            BindingContext = new PurchaseReceiptListViewModel()
            {
                CurrentNavigation = Navigation
            };
		}

        public async Task OnAppearing()
        {
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            RaiseSelectedItemChangedEvent();
        }

        public void PopulateToolbarItems(Page page)
        {
            var filterItem = new ToolbarItem("Filter", ViewHelper.GetButtonPath("Filter"), () =>
            {
            }, ToolbarItemOrder.Secondary);

            filterItem.Clicked += async (sender, e) =>
            {
                try
                {
                    var filters = Enum.GetNames(typeof(StockPutAwayFilter));
                    // Each capital letter that does not start a word becomes a space plus its
                    // lowercase form, so a name such as "AllItems" is shown as "All items".
                    var result = await page.DisplayActionSheet("Filter Options", "Cancel", null, filters.Select(l => Regex.Replace(l, "\\B[A-Z]", m => string.Format(" {0}", m.ToString().ToLower()))).ToArray());

                    // Removing the spaces and parsing without regard to case turns the shown text
                    // back into the enum name. A null result from a dismissed sheet does not
                    // parse, so the filter stays as it was.
                    if (Enum.TryParse(result?.Replace(" ", string.Empty), true, out StockPutAwayFilter selected))
                    {
                        ViewModel.Filter = selected;
                        // No key is passed, so on tablet or desktop the first receipt of the new
                        // list is selected.
                        await SearchList(ViewModel.SearchText, null);
                    }
                }
                catch (Exception ex)
                {
                    AltelorMaster.ShowErrorMessage(ex);
                }
            };

            page.ToolbarItems.Add(filterItem);

            page.ToolbarItems.Add(new ToolbarItem("Refresh List", ViewHelper.GetButtonPath("Refresh"), async () =>
            {
                await RefreshList();
            }, ToolbarItemOrder.Secondary));
        }

        public void RaiseSelectedItemChangedEvent()
        {
            var selected = ListPurchaseReceipt.SelectedItem as PurchaseReceipt;

            if (selected != null)
            {
                OnSelected?.Invoke(this, new DataEventArgs<object>(selected));
            }
            else if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet ||
                AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                var frame = AltelorApplication.MasterPage.GetRightFrame();

                if (frame != null)
                {
                    frame.Content = null;
                }

                ViewModel.SelectedObject = selected;
            }
        }

        public async Task SearchList(string searchText, IKey key = null)
        {
            ViewModel.SearchText = searchText;

            filterLabel.Text = Regex.Replace(ViewModel.Filter.ToString(), "\\B[A-Z]", m => string.Format(" {0}", m.ToString().ToLower()));

            await ViewModel.ExecuteLoadItemsCommand();

            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet ||
               AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                // With a key, the receipt with the same Oid is selected, or null if it is gone.
                // Without a key, the first receipt is selected, or null if the list is empty.
                ListPurchaseReceipt.SelectedItem = key != null ? ViewModel.PurchaseReceipts.FirstOrDefault(l => l.Oid == key.Oid) : ViewModel.PurchaseReceipts.FirstOrDefault();

                // The selection event is raised only when the hosting page is the master page.
                if (Page?.IsMasterPage() == true)
                {
                    RaiseSelectedItemChangedEvent();
                }
            }
        }

        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // The current selection is passed as the key so it stays selected after the search if
            // it is still listed.
            await SearchList(((SearchBar)sender).Text, ViewModel.SelectedObject);
        }

        private async Task RefreshList()
        {
            // The flag is set to 1 only if it was 0. A second refresh started while one runs
            // returns at once and does nothing.
            if (Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
            {
                try
                {
                    await TransactionQueueHelper.ExecuteQueueAsync();
                    await PurchaseReceiptHelper.DownloadAsync(true, true);
                    // Empty text clears the search while keeping the current receipt selected
                    // where possible.
                    await SearchList(string.Empty, ViewModel.SelectedObject);
                    await ViewModel.ExecuteLoadItemsCommand();
                }
                catch (Exception ex)
                {
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    // The flag is reset in finally, so a refresh that throws does not block later
                    // refreshes.
                    refreshListLock = 0;
                }
            }
        }
    }
}
