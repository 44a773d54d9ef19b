/*
 * Shows one stock transfer out's header and lines and drives its picking from two buttons and a
 * tappable line list, as the sale shipment picking detail view does. Start Picking claims the
 * transfer on the server (AppGetStockTransferOutPicker / AppSetStockTransferOutPicker) or opens
 * the next unpicked line; End Picking queues the end of picking through StockTransferOutHelper.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.Portable.Enumerations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.StockTransferOuts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StockTransferOutDetailView : ScrollView, IDetailView
    {
        /// <summary>
        /// Shared between the two flows: StartPickingButton_Clicked sets it from the server only
        /// while picking has not started, and UpdateBindings sets it from the local database. For
        /// any other status the click relies on the value UpdateBindings last loaded.
        /// </summary>
        private User picker;

        public StockTransferOutDetailView()
        {
            InitializeComponent();
        }

        public Page Owner { get; set; }
        public string Title { get { return "Stock Transfer Picking"; } }
        public View View { get { return this; } }

        BaseViewModel IDetailView.ViewModel { get { return ViewModel; } }

        private StockTransferOutDetailViewModel ViewModel { get { return BindingContext as StockTransferOutDetailViewModel; } }

        /// <summary>
        /// The page argument is not read. None or Picking shows Start Picking and Picked shows End
        /// Picking; any other status, or no selected transfer, leaves both buttons as they were.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            if (ViewModel?.SelectedStockTransferOut != null)
            {
                var pickingStatus = ViewModel.SelectedStockTransferOut.PickingStatus;
                StartPickingButton.IsVisible = pickingStatus == PickingStatus.None || pickingStatus == PickingStatus.Picking;
                EndPickingButton.IsVisible = pickingStatus == PickingStatus.Picked;
            }
        }

        /// <summary>
        /// Every exception is handled inside, because an async void handler cannot be awaited by
        /// its caller.
        /// </summary>
        public async void StartPickingButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Disabled during the awaits so a second tap cannot send a second claim; finally
                // re-enables it on every path.
                StartPickingButton.IsEnabled = false;
                var stockTransferOut = ViewModel.SelectedStockTransferOut;

                if (stockTransferOut.PickingStatus == PickingStatus.None)
                {
                    // Read from the server so a claim made on another device is seen.
                    var response = await AppServiceHelper.SendAsync<AppGetStockTransferOutPicker, AppGetStockTransferOutPickerResponse>(new AppGetStockTransferOutPicker()
                    {
                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                        StockTransferOut = new StockTransferOut() { Oid = stockTransferOut.Oid }
                    });
                    picker = response.Picker;
                }

                // Goes on when the transfer is unclaimed or claimed by the logged-in user; for
                // example a picker whose Oid differs from the user's leads to the alert instead.
                if (picker == null || picker.Oid == AltelorApplication.LoggedUser.Oid)
                {
                    if (stockTransferOut.PickingStatus == PickingStatus.None)
                    {
                        // Only an unclaimed transfer is claimed; a claim already held by this user
                        // skips the write and goes straight to starting.
                        if (picker == null)
                        {
                            await AppServiceHelper.SendAsync<AppSetStockTransferOutPicker, bool>(new AppSetStockTransferOutPicker()
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                StockTransferOut = new StockTransferOut() { Oid = stockTransferOut.Oid, PickerOid = AltelorApplication.LoggedUser.Oid }
                            });
                        }

                        await ViewModel.ExecuteStartPickingCommand();
                        // Reloads the picker, lines and buttons after the status change.
                        await UpdateBindings(ViewModel);
                    }
                    else
                    {
                        // Reached once picking has begun: opens the first line without a picked
                        // quantity, or passes null when every line has one.
                        await ViewModel.ShowLineAsync(stockTransferOut.Lines?.FirstOrDefault(l => !l.EachQuantityPicked.HasValue));
                    }
                }
                else
                {
                    UserDialogs.Instance.Alert($"Stock transfer '{stockTransferOut.TransactionNumber}' has already been picked by '{picker.UserName}'");
                }
            }
            catch (HttpRequestException)
            {
                UserDialogs.Instance.Alert("Unable to connect to your Altelor Server to start picking. Please check your network connection then try again.");
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                StartPickingButton.IsEnabled = true;
            }
        }

        public async void EndPickingButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                EndPickingButton.IsEnabled = false;

                await StockTransferOutHelper.EndPickingAsync(ViewModel.SelectedStockTransferOut);

                // When the owner is not the master page, the navigation stack is popped to its
                // root; otherwise the view stays and the left-hand list and this view are
                // refreshed in place.
                if (!ViewHelper.IsMasterPage(Owner))
                {
                    await Owner.Navigation.PopToRootAsync();
                }
                else
                {
                    if (AltelorApplication.MasterPage.GetLeftNavigator()?.Content is StockTransferOutListView listView)
                    {
                        // An empty search reloads the list, then the selection event is raised
                        // again so the detail follows the refreshed list.
                        await listView.SearchList(string.Empty, null);
                        listView.RaiseSelectedItemChangedEvent();
                    }
                    await UpdateBindings(ViewModel);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                EndPickingButton.IsEnabled = true;
            }
        }

        public async void OnStockTransferOutLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                // Taps on items of any other type do nothing.
                if (args.Item is StockTransferOutLineDisplay display)
                {
                    await ViewModel.ShowLineAsync(display.StockTransferOutLine);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Reloads the picker, destination site and lines from the local database, rebuilds the
        /// list rows and then rebinds the header.
        /// </summary>
        public async Task UpdateBindings(StockTransferOutDetailViewModel stockTransferOutViewModel)
        {
            var stockTransferOut = stockTransferOutViewModel.SelectedStockTransferOut;
            if (stockTransferOut != null)
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();
                // A transfer with no PickerOid is looked up with key -1.
                picker = await DatabaseHelper.GetObjectByKey<User>(dbConnection, stockTransferOut.PickerOid ?? -1);
                stockTransferOut.ToSite = await DatabaseHelper.GetObjectByKey<Site>(dbConnection, stockTransferOut.ToSiteOid);
                stockTransferOut.Lines = await StockTransferOutHelper.GetStockTransferOutLinesAsync(stockTransferOut);
                stockTransferOutViewModel.StockTransferOutLines = new ObservableCollection<StockTransferOutLine>(stockTransferOut.Lines);

                PickerLabel.Text = picker?.UserName;
                // Each row pairs a line with display text; for example a line with no picked
                // quantity, EachQuantity 5, unit "EA" and location "A1" reads "0 of 5 EA picked
                // from location A1".
                ListStockTransferOutLine.ItemsSource = stockTransferOut.Lines.Select(l => new StockTransferOutLineDisplay
                {
                    StockTransferOutLine = l,
                    ProductIDWithName = $"{l.Product?.ProductID} ({l.ProductName})",
                    QuantityWithPrice = $"{l.EachQuantityPicked.GetValueOrDefault()} of {l.EachQuantity} {l.ProductUnit?.Code} picked from location {l.Location?.Code}"
                }).ToList();
                ListStockTransferOutLine.HeightRequest = ViewHelper.GetHeight<StockTransferOutLineDisplay>(ListStockTransferOutLine);
                NoLineData.IsVisible = !stockTransferOut.Lines.Any();
                LinesLabel.Text = $"Lines ({stockTransferOut.Lines.Count})";
            }
            // With no transfer selected, the whole detail section is hidden and nothing is loaded.
            StkMainDetails.IsVisible = stockTransferOut != null;

            // Set afresh so the header re-reads the transfer even when it is the same object.
            BindingContext = null;
            BindingContext = stockTransferOutViewModel;
            // Run last, so button visibility reflects the status just rebound.
            PopulateToolbarItems(Owner);
        }

        /// <summary>
        /// Casts with as and forwards, so callers that hold only a BaseViewModel can refresh this
        /// view.
        /// </summary>
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            await UpdateBindings(viewModel as StockTransferOutDetailViewModel);
        }
    }
}
