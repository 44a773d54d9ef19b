/*
 * Shows the sale shipments to pick, bound to its own view model, and reports the chosen shipment
 * through OnSelected. Search text comes from the search bar or from scanned barcodes with an "S"
 * prefix. SearchList stores that text on the view model, reloads the items and, on tablet or
 * desktop, selects one and raises the selection. Each platform gets its own toolbar items built
 * around a shared Filter and Refresh pair. RefreshList runs the transaction queue, downloads
 * shipments and reloads, guarded by a static flag so overlapping refreshes are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.ViewModel;

using Xamarin.Forms;

using static Altelor.App.BusinessLogic.BarcodeHelper;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.SaleShipmentPicking
{
    public partial class SaleShipmentPickingListView : StackLayout, IListView, IBarCodeHandler
    {
        #region Event

        /// <summary>
        /// Raised only when a SaleShipment is selected, with that shipment wrapped in the event
        /// args.
        /// </summary>
        public event EventHandler<Altelor.Core.Functions.DataEventArgs<object>> OnSelected;

        #endregion

        #region Fields

        /// <summary>
        /// 0 when idle and 1 while RefreshList is working. It is static, so one running refresh
        /// blocks refreshes from every instance of this view.
        /// </summary>
        private static int refreshListLock;

        #endregion

        #region Constructor

        public SaleShipmentPickingListView()
        {
            InitializeComponent();

            // The ViewModel property casts BindingContext back to this type, so putting any other
            // object here would make ViewModel return null.
            this.BindingContext = new SaleShipmentPickingListViewModel
            {
                CurrentNavigation = this.Navigation
            };
        }

        #endregion

        #region IListView Members

        public Page Page { get; set; }

        public View View
        {
            get { return this; }
        }

        public bool Initialized { get; set; }

        public string PageTitle { get { return "Sale Shipment Picking"; } }
        
        object IListView.BindingContext { get { return base.BindingContext; } }

        private SaleShipmentPickingListViewModel ViewModel
        {
            get { return this.BindingContext as SaleShipmentPickingListViewModel; }
        }

        public Task OnAppearing()
        {
            // Nothing is done on appearing, so an already completed task is returned.
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// With a selection, OnSelected fires. With no selection on tablet or desktop, the
        /// right-hand detail frame is emptied instead. On a phone with no selection nothing
        /// happens.
        /// </summary>
        public async void RaiseSelectedItemChangedEvent()
        {
            SaleShipment selectedObject = this.ListSaleShipmentPicking.SelectedItem as SaleShipment;

            if (selectedObject != null)
            {
                OnSelected?.Invoke(this, new Altelor.Core.Functions.DataEventArgs<object>(selectedObject));
            }
            else if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                Frame rightFrame = AltelorApplication.MasterPage.GetRightFrame();

                if (rightFrame != null) rightFrame.Content = null;

                // selectedObject is always null on this branch, so this clears the view model's
                // selection.
                this.ViewModel.SelectedObject = selectedObject;
            }
        }

        public void PopulateToolbarItems(Xamarin.Forms.Page page)
        {
            // Platforms other than Android and iOS get no toolbar items.
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.Android:
                    this.BuildAndroidMenus(page);
                    break;
                case Xamarin.Forms.Device.iOS:
                    this.BuildiOSMenus(page);
                    break;
            }
        }

        public async Task SearchList(string searchText, IKey key = null)
        {
            this.ViewModel.SearchText = searchText;

            // The regex puts a space before each capital that is not at a word start and
            // lowercases it, so a filter named ReadyToPick would show as "Ready to pick".
            this.filterLabel.Text = Regex.Replace(this.ViewModel.Filter.ToString(), @"\B[A-Z]", m => string.Format(" {0}", m.ToString().ToLower()));

            await this.ViewModel.ExecuteLoadItemsCommand();

            // Select first item
            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                // With a key, this picks the reloaded shipment with the same Oid, or null if it is
                // gone. Without a key, it picks the first shipment. This keeps the prior selection
                // after a reload when possible.
                this.ListSaleShipmentPicking.SelectedItem = key != null ? this.ViewModel.SaleShipments.FirstOrDefault(l => l.Oid == key.Oid) : this.ViewModel.SaleShipments.FirstOrDefault();

                // The selection is only pushed out when this view is hosted in the master page.
                if (this.Page != null && ViewHelper.IsMasterPage(this.Page))
                {
                    RaiseSelectedItemChangedEvent();
                }
            }
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            RaiseSelectedItemChangedEvent();
        }

        /// <summary>
        /// Only barcodes starting with "S" are used; the prefix is removed and the remainder
        /// becomes the search text. Handled is set in finally, so it is also set for barcodes
        /// without the prefix and when the search throws.
        /// </summary>
        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            try
            {
                string barcode = valueBag.Barcode;

                // Check if barcode starts with prefix
                if (barcode.StartsWithPrefix("S"))
                {
                    // remove prefix
                    string value = barcode.RemovePrefix("S");

                    this.SearchBar.Text = value;
                    await this.SearchList(value, this.ListSaleShipmentPicking.SelectedItem as Altelor.Core.DataTransferObjects.IKey);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                valueBag.Handled = true;
            }
        }

        #endregion

        #region Private Methods

        private void BuildAndroidMenus(Xamarin.Forms.Page page)
        {
            var toolbarItems = page.ToolbarItems;

            // Android places Force Full Refresh as a secondary item after the common Filter and
            // Refresh List items.
            BuildCommonMenus(page, toolbarItems);

            // Add view menu options
            toolbarItems.Add(new ToolbarItem("Force Full Refresh", ViewHelper.GetButtonPath("Refresh"), async () => { await this.RefreshList(true); }, ToolbarItemOrder.Secondary));
        }

        private void BuildiOSMenus(Xamarin.Forms.Page page)
        {
            var toolbarItems = page.ToolbarItems;

            BuildCommonMenus(page, toolbarItems);

            // The constructor command does nothing; the real work happens in the Clicked handler
            // attached below.
            ToolbarItem menu = new ToolbarItem("Menu", "Buttons/Overflow.png", () => { }, ToolbarItemOrder.Primary, 0);

            // Priority is one past the current item count, e.g. 3 after the two common items, so
            // it sorts after them.
            menu.Priority = toolbarItems.Count + 1;

            menu.Clicked += async (s, e) =>
            {
                // action is "Cancel" or null when dismissed, so only the exact option text starts
                // a full refresh.
                string action = await page.DisplayActionSheet("Menu", "Cancel", null, "Force Full Refresh");

                if (this.ViewModel != null)
                {
                    if (action == "Force Full Refresh")
                    {
                        await this.RefreshList(true);
                    }
                }
            };

            toolbarItems.Add(menu);
        }

        private void BuildCommonMenus(Xamarin.Forms.Page page, IList<ToolbarItem> toolbarItems)
        {
            // Add filter menu option
            var filterMenu = new ToolbarItem("Filter", ViewHelper.GetButtonPath("Filter"), () => { }, ToolbarItemOrder.Primary, 0);

            filterMenu.Clicked += async (sender, e) =>
            {
                string[] filterOptions = Enum.GetNames(typeof(SaleShipmentPickingFilter));
                // The menu shows the enum names spaced and lowercased the same way as the filter
                // label.
                string action = await page.DisplayActionSheet("Filter Options", "Cancel", null, filterOptions.Select(l => Regex.Replace(l, @"\B[A-Z]", m => string.Format(" {0}", m.ToString().ToLower()))).ToArray());

                if (action != null)
                {
                    SaleShipmentPickingFilter filter;

                    // Removing spaces and parsing without case sensitivity maps a shown option
                    // such as "Ready to pick" back to the enum name ReadyToPick.
                    if (Enum.TryParse(action.Replace(" ", string.Empty), true, out filter))
                    {
                        this.ViewModel.Filter = filter;
                        // No key is passed, so on tablet or desktop the first shipment of the new
                        // filter gets selected.
                        await this.SearchList(this.ViewModel.SearchText, null);
                    }
                }
            };

            toolbarItems.Add(filterMenu);

            // Add refresh options
            toolbarItems.Add(new ToolbarItem("Refresh List", ViewHelper.GetButtonPath("Refresh"), async () => { await this.RefreshList(false); }, ToolbarItemOrder.Primary));
        }

        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            // Passing the current selection as the key reselects it after the search if it is
            // still in the results.
            await this.SearchList(((SearchBar)sender).Text, this.ListSaleShipmentPicking.SelectedItem as Altelor.Core.DataTransferObjects.IKey);
        }

        private async Task RefreshList(bool fullRefresh)
        {
            if (fullRefresh)
            {
                // A full refresh must be confirmed first; on Cancel the method returns before the
                // flag is ever taken.
                if (!await ((Page)AltelorApplication.MasterPage).DisplayAlert("Warning", "Forcing a full refresh will delete all shipments on this device and re-download them from the sever. Are you sure you want to continue?", "Continue", "Cancel"))
                {
                    return;
                }
            }

            // The flag is set to 1 only if it was 0. A call made while a refresh is running
            // returns at once without queueing.
            if (System.Threading.Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
            {
                try
                {
                    // Queued transactions are executed before the download starts, and the list is
                    // reloaded only after both finish.
                    await BusinessLogic.TransactionQueueHelper.ExecuteQueueAsync();
                    await BusinessLogic.SaleShipmentHelper.DownloadAsync(forceFresh: true, loadingIndicator: true, fullRefresh: fullRefresh);
                    // The search text is cleared, and the previously selected object is passed as
                    // the key so it can be reselected.
                    await this.SearchList(string.Empty, this.ViewModel.SelectedObject);
                    await this.ViewModel.ExecuteLoadItemsCommand();
                }
                finally
                {
                    // Clearing the flag in finally means a failed queue run or download does not
                    // block all later refreshes.
                    refreshListLock = 0;
                }
            }
        }

        #endregion
    }
}
