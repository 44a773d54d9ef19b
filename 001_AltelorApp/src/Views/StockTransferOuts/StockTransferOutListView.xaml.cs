/*
 * Shows a list of stock transfer outs as a list pane that a host page drives through its toolbar,
 * search bar and selection event. Searching stores the text in the view model and reloads its
 * items. On tablet or desktop it then selects an item and, on a master page, forwards that item
 * through OnSelected. Refreshing processes the transaction queue, downloads fresh data and
 * searches again, and a static flag lets only one refresh run at a time across every instance.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.ViewModel;
using Altelor.Core.Functions;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.Views.StockTransferOuts
{
    public partial class StockTransferOutListView : StackLayout, IListView
    {
        public event EventHandler<DataEventArgs<object>>? OnSelected;
        public Page? Page { get; set; }
        public View View => this;
        public bool Initialized { get; set; }
        public string PageTitle => "Stock Transfer Picking";

        /// <summary>
        /// Shared by all instances: 0 means idle and 1 means a refresh is running, set in
        /// RefreshList.
        /// </summary>
        private static int refreshListLock = 0;


        private StockTransferOutListViewModel? ViewModel => BindingContext as StockTransferOutListViewModel;

        public StockTransferOutListView()
        {
            InitializeComponent();
            // The view model receives this view's Navigation when the view is built.
            BindingContext = new StockTransferOutListViewModel { CurrentNavigation = Navigation };
        }

        public Task OnAppearing()
        {
            // Nothing is loaded on appearing, so an already completed task is returned.
            return Task.FromResult<object?>(null);
        }

        public void OnItemSelected(object? sender, ItemTappedEventArgs args)
        {
            RaiseSelectedItemChangedEvent();
        }

        public void PopulateToolbarItems(Page page)
        {
            var toolbarItems = page.ToolbarItems;

            var filterToolbarItem = new ToolbarItem(
                "Filter", ViewHelper.GetButtonPath("Filter"), () => { }, ToolbarItemOrder.Secondary, 0
            );
            filterToolbarItem.Clicked += async (sender, e) =>
            {
                try
                {
                    // Each filter name is split before each inner capital, so a name like "AbcDef"
                    // is shown as "Abc def".
                    var filters = Enum.GetNames(typeof(StockTransferOutPickingFilter));
                    var types = await page.DisplayActionSheet("Filter Options", "Cancel", null,
                        filters.Select(l => Regex.Replace(l, @"\B[A-Z]", m => $" {m.ToString().ToLower()}"))
                            .ToArray());
                    // The spaces are removed and the text is parsed ignoring case, so "Abc def"
                    // maps back to AbcDef; any other text leaves the filter unchanged.
                    if (types != null && Enum.TryParse(types.Replace(" ", string.Empty),
                        ignoreCase: true, out StockTransferOutPickingFilter filter))
                    {
                        ViewModel!.Filter = filter;
                        await SearchList(ViewModel.SearchText, null);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user instead of escaping the async event handler.
                    AltelorMaster.ShowErrorMessage(ex);
                }
            };
            toolbarItems.Add(filterToolbarItem);

            toolbarItems.Add(
                new ToolbarItem(
                    "Refresh List", ViewHelper.GetButtonPath("Refresh"),
                    async () => // execute
                    {
                        await RefreshList();
                    },
                    ToolbarItemOrder.Secondary, 0)
            );
        }

        public async Task SearchList(string searchText, Core.DataTransferObjects.IKey? key = null)
        {
            ViewModel!.SearchText = searchText;

            // The label shows the active filter in the same spaced form as the action sheet.
            filterLabel.Text = Regex.Replace(
                ViewModel.Filter.ToString(), @"\B[A-Z]", m => $" {m.ToString().ToLower()}");

            await ViewModel.ExecuteLoadItemsCommand();

            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet ||
                AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                // Selects the item whose Oid matches the key, or the first item when no key is
                // given; the selection is null when nothing matches or the list is empty.
                ListStockTransferOut.SelectedItem = key != null
                   ? ViewModel.StockTransferOuts!.FirstOrDefault(l => l.Oid == key.Oid)
                   : ViewModel.StockTransferOuts!.FirstOrDefault();
                // The selection is forwarded only when the host page is a master page.
                if (Page?.IsMasterPage() ?? false)
                {
                    RaiseSelectedItemChangedEvent();
                }
            }
        }

        public void RaiseSelectedItemChangedEvent()
        {
            // With no stock transfer out selected, tablet and desktop clear the right frame and
            // the view model's selection.
            if (ListStockTransferOut.SelectedItem is Core.DataTransferObjects.App.StockTransferOut template)
            {
                OnSelected?.Invoke(this, new DataEventArgs<object?>(template));
            }
            else
            {
                if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet ||
                    AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
                {
                    var masterView = AltelorApplication.MasterPage!.GetRightFrame();
                    if (masterView != null)
                    {
                        masterView.Content = null;
                    }
                    ViewModel!.SelectedObject = null;
                }
            }
        }

        #region private methods

        private async void SearchBar_SearchButtonPressed(object? sender, EventArgs e)
        {
            // Passing the current selection lets the search reselect it when it is still in the
            // results.
            await SearchList(((SearchBar)sender!).Text, ViewModel!.SelectedStockTransferOut);
        }

        private async Task RefreshList()
        {
            // Only the caller that changes the flag from 0 to 1 refreshes; a tap during a running
            // refresh does nothing.
            if (Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
            {
                try
                {
                    await TransactionQueueHelper.ExecuteQueueAsync();
                    await StockTransferOutHelper.DownloadAsync(forceFresh: true, loadingIndicator: true);
                    // The search text is cleared, and the previously selected object is reselected
                    // if it is still present.
                    await SearchList(string.Empty, ViewModel!.SelectedObject);
                    await ViewModel!.ExecuteLoadItemsCommand();
                }
                finally
                {
                    // Reset in finally, so a failed refresh does not block later ones.
                    refreshListLock = 0;
                }
            }
        }

        #endregion private methods
    }
}
