/*
 * Runs the picking screen for one line of an outbound stock transfer, where the picker counts the
 * line by scanning product barcodes, typing a manual quantity or accepting a short count. When
 * location validation is switched on, the line's location must first be confirmed by scanning it
 * or by pressing skip. Scans arrive through HandleScannedBarcode, typed quantities through
 * TxtManualQtyScanned_Completed and short counts through BtnAcceptVariance_Clicked. Once a path's
 * checks pass it calls PickStockTransferOutLine, which saves the picked quantity and then either
 * moves to the next unpicked line or marks the transfer Picked and leaves the page. UpdateBindings
 * rebuilds buttons, flags, the product image and the list of other outstanding lines whenever the
 * current line changes. The text of ScannedLocationLabel ("No", "Yes" or "Skipped") is the state
 * shared by these handlers that gates picking.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.Views.StockTransferOuts
{
    public partial class StockTransferOutLineDetailView : ContentPage, IBarCodeHandler
    {
        /// <summary>
        /// Null whenever BindingContext holds something other than this view model type;
        /// UpdateBindings assigns BindingContext when it is still empty.
        /// </summary>
        private StockTransferOutLineDetailViewModel ViewModel
        {
            get
            {
                return BindingContext as StockTransferOutLineDetailViewModel;
            }
        }

        /// <summary>
        /// Stays false until the Appearing handler's read completes, so until then every path picks
        /// without asking for a location.
        /// </summary>
        private bool validateTransferPickingLocation = false;

        public StockTransferOutLineDetailView()
        {
            InitializeComponent();

            // Runs on each appearance, so the setting is read again every time the page shows.
            // When validation is off, the location row and skip button are hidden; the label's
            // "No" is then never read, because every gate checks this flag first.
            this.Appearing += async delegate
            {
                validateTransferPickingLocation = await SystemReferenceHelper.GetBooleanAsync("VALIDATE-TRANSFER-PICKING-LOCATION");

                if (!validateTransferPickingLocation)
                {
                    this.ScannedLocationLabel.Text = "No";
                    this.SkipLocationScanningButton.IsEnabled = false;
                    this.ScannedLocationLabel.IsVisible = false;
                    this.ScannedLocationGrid.IsVisible = false;
                    this.ScannedLocationLabel.IsVisible = false;
                    this.SkipLocationScanningButton.IsVisible = false;
                }
            };

            // Only on iOS is an extra BarcodeScanEntry appended to the main layout.
            if (Device.RuntimePlatform == Device.iOS)
            {
                MainStackLayout.Children.Add(new BarcodeScanEntry());
            }
        }

        /// <summary>
        /// Accepts a short count by picking the line with whatever has been scanned so far, once
        /// the location is confirmed or skipped. Example: transfer -10 with -6 scanned gives |-6| =
        /// 6 ≤ 10, so -6 is stored as picked. A line with nothing scanned reads as 0, passes the
        /// check and is picked with 0.
        /// </summary>
        public async void BtnAcceptVariance_Clicked(object sender, EventArgs args)
        {
            try
            {
                StockTransferOutLine stockTransferOutLine = this.ViewModel.StockTransferOutLine;

                decimal eachQuantityScanned = stockTransferOutLine.EachQuantityScanned.GetValueOrDefault();
                // Compared as absolute values, as on the scan path, so negative lines follow the
                // same rule.
                if (Math.Abs(eachQuantityScanned) <= Math.Abs(stockTransferOutLine.EachQuantity))
                {
                    // Writing the value back turns a null scanned quantity into 0 on the line.
                    stockTransferOutLine.EachQuantityScanned = eachQuantityScanned;

                    // An empty property name raises change for every property, so all bindings
                    // refresh.
                    this.ViewModel.OnPropertyChanged(string.Empty);

                    if (!validateTransferPickingLocation || ScannedLocationLabel.Text == "Yes" || ScannedLocationLabel.Text == "Skipped")
                    {
                        await this.PickStockTransferOutLine(eachQuantityScanned);
                    }
                    else
                    {
                        await DisplayAlert("Warning", "You must either scan a location or click the skip button before continuing.", "OK");
                    }
                }
                else
                    await DisplayAlert("Warning", "Quantity scanned is bigger than transfer quantity.", "OK");
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Tapping another outstanding line makes it the current one. Any location confirmation
        /// belonged to the previous line, so it is reset before rebinding, and the page scrolls
        /// back to the top.
        /// </summary>
        public async void OnStockTransferOutLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                // Tapped items of any other type are ignored.
                StockTransferOutLineDisplay stockTransferOutLineDisplay = args.Item as StockTransferOutLineDisplay;

                if (stockTransferOutLineDisplay != null)
                {
                    StockTransferOutLine selectedStockTransferOutLine = stockTransferOutLineDisplay.StockTransferOutLine;

                    this.ViewModel.SelectedObject = selectedStockTransferOutLine;

                    if (validateTransferPickingLocation)
                    {
                        this.ScannedLocationLabel.Text = "No";
                        this.ScannedLocationLabel.TextColor = Color.Red;
                    }

                    await this.UpdateBindings(this.ViewModel);
                    await this.ScrollView.ScrollToAsync(0, 0, true);
                }
            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            }
        }

        #region IBarCodeHandler Members

        /// <summary>
        /// Treats barcodes carrying the "W" prefix as location barcodes and all others as alternate
        /// IDs of the current line's product. Scans do nothing when the line has no product. The
        /// finally block marks every scan as handled, including ignored or failing ones.
        /// </summary>
        public async System.Threading.Tasks.Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            try
            {
                StockTransferOutLine selectedStockTransferOutLine = this.ViewModel.StockTransferOutLine;
                StockTransferOut stockTransferOut = selectedStockTransferOutLine.StockTransferOut;

                // Scans are ignored unless picking is under way: nothing happens before it starts
                // or after all lines are picked.
                if (!new PickingStatus[] { PickingStatus.Picked, PickingStatus.None }.Any(s => s == stockTransferOut.PickingStatus))
                {
                    Product product = selectedStockTransferOutLine.Product;

                    if (product != null)
                    {
                        string scannedBarcode = valueBag.Barcode;

                        if (BarcodeHelper.StartsWithPrefix(scannedBarcode, "W"))
                        {
                            scannedBarcode = BarcodeHelper.RemovePrefix(scannedBarcode, "W");

                            // The location is looked up without its prefix and compared by Oid
                            // with the line's location; a mismatch only warns and leaves the label
                            // as it was.
                            Location scannedLocation = await LocationHelper.GetLocationAsync(scannedBarcode);
                            if (scannedLocation != null)
                            {
                                if (scannedLocation.Oid == selectedStockTransferOutLine.LocationOid)
                                {
                                    this.ScannedLocationLabel.Text = "Yes";
                                    this.ScannedLocationLabel.TextColor = Color.Green;
                                }
                                else
                                    await DisplayAlert("Warning", $"Scanned location '{scannedLocation.Code}' does not match line location.", "OK");
                            }
                            else
                                await DisplayAlert("Warning", $"Unknown location barcode '{ scannedBarcode }'.", "OK");
                        }
                        else
                        {
                            // Returns how many eaches the barcode stands for; 0 or less means the
                            // barcode does not belong to the product. Example: line of -12 with -4
                            // already scanned, then a case of 6 is scanned: total 6+4 = 10, sign
                            // -1, stored as -10. Because 10 < 12, Accept Variance shows and
                            // nothing is picked. A later 2-each scan gives 12, which is exact, so
                            // the line is picked as -12.
                            decimal matchingQuantity = await ProductHelper.GetAlternateIdUnitQuantity(product, valueBag.Barcode, true);
                            if (matchingQuantity > 0)
                            {
                                matchingQuantity += Math.Abs(selectedStockTransferOutLine.EachQuantityScanned.GetValueOrDefault());

                                int sign = Convert.ToInt32((selectedStockTransferOutLine.EachQuantity < 0) ? -1 : 1);
                                // The running total is stored unsigned first. Only the ≤ branch
                                // below restores the sign; an over-count keeps this positive total
                                // and shows a warning.
                                selectedStockTransferOutLine.EachQuantityScanned = matchingQuantity;

                                this.ViewModel.OnPropertyChanged("EachQuantityScanned");

                                decimal quantityToTransfer = Math.Abs(selectedStockTransferOutLine.EachQuantity);
                                // Accept Variance shows only while the count is short. Next shows
                                // otherwise, including when the count is over.
                                this.AcceptVarianceButton.IsVisible = (matchingQuantity < quantityToTransfer);
                                this.NextButton.IsVisible = !this.AcceptVarianceButton.IsVisible;

                                if (matchingQuantity <= quantityToTransfer)
                                {
                                    selectedStockTransferOutLine.EachQuantityScanned = sign * matchingQuantity;
                                    this.ViewModel.OnPropertyChanged(string.Empty);

                                    // Picking is automatic only on an exact count and only when
                                    // the location is confirmed, skipped or not required.
                                    // Otherwise the picker must scan or skip the location;
                                    // skipping picks the line straight away if the count is
                                    // already exact.
                                    if (matchingQuantity == quantityToTransfer && (!validateTransferPickingLocation || ScannedLocationLabel.Text == "Yes" || ScannedLocationLabel.Text == "Skipped"))
                                    {
                                        await this.PickStockTransferOutLine(sign * matchingQuantity);
                                    }
                                }
                                else
                                {
                                    await DisplayAlert("Warning", $"Quantity scanned is bigger than transfered quantity.", "OK");
                                }
                            }
                            else
                            {
                                await DisplayAlert("Warning", $"Barcode '{ valueBag.Barcode }' does not match product '{ product.ProductID }'.", "OK");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            }
            finally
            {
                //// Set handled to true to stop other page from handling it
                valueBag.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// Derives the line's flags from its picked quantity and the transfer's status, resets
        /// location confirmation and the buttons, and rebuilds the outstanding list without the
        /// current line. If no line is selected, only the binding context and the toolbar are
        /// handled.
        /// </summary>
        public async Task UpdateBindings(StockTransferOutLineDetailViewModel stockTransferOutLineViewModel)
        {
            if (stockTransferOutLineViewModel.StockTransferOutLine != null)
            {
                StockTransferOutLine selectedStockTransferOutLine = stockTransferOutLineViewModel.StockTransferOutLine;
                StockTransferOut stockTransferOut = selectedStockTransferOutLine.StockTransferOut;

                // Marking as picked is offered only while picking is Picking and this line has no
                // picked quantity yet.
                stockTransferOutLineViewModel.IsMarkItemAsPickedVisible = (selectedStockTransferOutLine.StockTransferOut.PickingStatus == PickingStatus.Picking &&
                    !selectedStockTransferOutLine.EachQuantityPicked.HasValue) ? true : false;
                stockTransferOutLineViewModel.IsItemPicked = selectedStockTransferOutLine.EachQuantityPicked.HasValue;

                // The product image loads only when the device is connected. The call is not
                // awaited, and its continuation runs on the UI synchronization context so the
                // ProductImage change is raised there.
                if (Common.DeviceHelper.IsConnected)
                {
                    ProductImageViewModel productImageViewModel = new ProductImageViewModel
                    {
                        SelectedProduct = stockTransferOutLineViewModel.StockTransferOutLine.ProductOid
                    };

                    productImageViewModel.ExecuteLoadItemsCommand().ContinueWith(t =>
                    {
                        stockTransferOutLineViewModel.ProductImage = t.Result;

                        stockTransferOutLineViewModel.OnPropertyChanged(l => l.ProductImage);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }

                // The manual box shows the line's stored manual quantity, or stays empty when
                // there is none.
                txtManualQtyScanned.Text = Convert.ToString(selectedStockTransferOutLine.ManualEachQuantityScanned);

                if (validateTransferPickingLocation)
                {
                    this.ScannedLocationLabel.Text = "No";
                    this.ScannedLocationLabel.TextColor = Color.Red;
                }

                // Defaults for a freshly shown line; the NextButton value is then overridden
                // further down to follow the manual entry box.
                this.AcceptVarianceButton.IsVisible = false;
                this.NextButton.IsVisible = true;

                List<StockTransferOutLineDisplay> stockTransferOutLineDisplays = new List<StockTransferOutLineDisplay>();
                //Outstanding Stock Transfer Lines
                IEnumerable<StockTransferOutLine> outstandingStockTransferOutLines = (await StockTransferOutHelper.GetOutstandingtockTransferOutLinesAsync(stockTransferOut)).Where(l => l.Oid != selectedStockTransferOutLine.Oid);

                foreach (StockTransferOutLine stj in outstandingStockTransferOutLines)
                {
                    StockTransferOutLineDisplay stockTransferOutLineDisplay = new StockTransferOutLineDisplay
                    {
                        StockTransferOutLine = stj,
                        ProductIDWithName = $"{stj.Product?.ProductID} ({stj.ProductName})",
                        QuantityWithPrice = string.Format("{0} of {1} {2} picked from location {3}", stj.EachQuantityPicked.GetValueOrDefault(), stj.EachQuantity, stj.ProductUnit?.Code, stj.Location?.Code),
                    };

                    stockTransferOutLineDisplays.Add(stockTransferOutLineDisplay);
                }

                outstandingStockTransferOutLinesListView.ItemsSource = stockTransferOutLineDisplays;
                outstandingStockTransferOutLinesListView.HeightRequest = ViewHelper.GetHeight<StockTransferOutLineDisplay>(outstandingStockTransferOutLinesListView);

                // Manual entry, and with it Next, is offered only while the transfer is Picking
                // and this line has no picked quantity.
                this.txtManualQtyScanned.IsVisible = stockTransferOut.PickingStatus == PickingStatus.Picking && !selectedStockTransferOutLine.EachQuantityPicked.HasValue;
                this.NextButton.IsVisible = this.txtManualQtyScanned.IsVisible;
                
                this.txtManualQtyScanned.Text = Convert.ToString(selectedStockTransferOutLine.ManualEachQuantityScanned);

                // Repick is shown once the line holds any scanned, manual or picked quantity,
                // while picking is Picking or Picked.
                this.btnRepick.IsVisible = ((stockTransferOut.PickingStatus == PickingStatus.Picked ||
                                            stockTransferOut.PickingStatus == PickingStatus.Picking ) &&
                                            (selectedStockTransferOutLine.ManualEachQuantityScanned.HasValue ||  
                                            selectedStockTransferOutLine.EachQuantityScanned.HasValue ||
                                            selectedStockTransferOutLine.EachQuantityPicked.HasValue));
            }

            // BindingContext is set only when empty, so the first caller can supply the view
            // model; later calls pass this page's own view model back in.
            if (BindingContext == null)
            {
                BindingContext = stockTransferOutLineViewModel;
            }

            ViewModel.OnPropertyChanged(string.Empty);
            // Clears the toolbar, so the page shows no toolbar items.
            PopulateToolbarItems(this);
        }

        private async System.Threading.Tasks.Task PickStockTransferOutLine(decimal? eachQuantityPicked)
        {
            StockTransferOutLine selectedStockTransferOutLine = this.ViewModel.StockTransferOutLine;

            selectedStockTransferOutLine.EachQuantityPicked = eachQuantityPicked;

            await StockTransferOutLineHelper.InsertOrReplaceAsync(selectedStockTransferOutLine);

            StockTransferOut stockTransferOut = selectedStockTransferOutLine.StockTransferOut;
            if (stockTransferOut.PickingStatus == PickingStatus.Picking)
            {
                // Lines are fetched fresh from the helper for the search.
                List<StockTransferOutLine> stockTransferOutLines = await StockTransferOutHelper.GetStockTransferOutLinesAsync(stockTransferOut);
                StockTransferOutLine nextLine = stockTransferOutLines
                                                .Find(l => l.EachQuantityPicked == null && l.LineNumber > selectedStockTransferOutLine.LineNumber);
                if (nextLine == null)
                {
                    //Find next line without quantity picked
                    nextLine = stockTransferOutLines.Find(l => l.EachQuantityPicked == null);
                }
                if (nextLine == null)
                {
                    // Marked Picked whether or not the picker chooses to end picking; ending
                    // picking is a separate step.
                    stockTransferOut.PickingStatus = PickingStatus.Picked;
                    await StockTransferOutHelper.InsertOrReplaceAsync(stockTransferOut);

                    // Ending picking runs only if the user answers Yes; the page is left either
                    // way.
                    if (await DisplayAlert("Information", $"All the lines are scanned, do you want to end picking?", "Yes", "No"))
                    {
                        await StockTransferOutHelper.EndPickingAsync(stockTransferOut);
                    }

                    // Stop page from navigating twice
                    if (Navigation.NavigationStack.Count > 0)
                    {
                        ViewHelper.ClearInitialization();
                        await Navigation.PopAsync();
                    }

                    // Travel further back if on a phone, through the navigation this page was opened
                    // with, since this page has left the stack
                    if (AltelorApplication.DeviceIdiom == TargetIdiom.Phone && this.ViewModel.CurrentNavigation?.NavigationStack.Count > 1)
                    {
                        await this.ViewModel.CurrentNavigation.PopAsync();
                    }
                }
                else
                {
                    //Select new line
                    this.ViewModel.SelectedObject = nextLine;

                    await this.UpdateBindings(this.ViewModel);
                }
            }
        }

        /// <summary>
        /// Applies a typed quantity once the location is confirmed, skipped or not required. Input
        /// must be non-empty unless Accept Variance is hidden. Text that does not parse as a
        /// decimal throws and is reported through the catch.
        /// </summary>
        private async void TxtManualQtyScanned_Completed(object sender, EventArgs e)
        {
            try
            {
                if (!validateTransferPickingLocation || ScannedLocationLabel.Text == "Yes" || ScannedLocationLabel.Text == "Skipped")
                {
                    if (!string.IsNullOrEmpty(this.txtManualQtyScanned.Text) || !this.AcceptVarianceButton.IsVisible)
                    {
                        StockTransferOutLine stockTransferOutLine = this.ViewModel.StockTransferOutLine;

                        //Get the sign of quantity
                        int sign = Convert.ToInt32((stockTransferOutLine.EachQuantity < 0) ? -1 : 1);

                        //Take the absolute value of quantity
                        stockTransferOutLine.ManualEachQuantityScanned = sign * Math.Abs(Convert.ToDecimal(this.txtManualQtyScanned.Text));

                        decimal quantity = Math.Abs(stockTransferOutLine.ManualEachQuantityScanned.GetValueOrDefault());
                        decimal quantityToTransfer = Math.Abs(stockTransferOutLine.EachQuantity);

                        // Example: on a line of -8, typing 8 picks at once, 9 warns, and 5 asks
                        // for confirmation before picking -5.
                        if (quantity == quantityToTransfer)
                        {
                            await this.PickStockTransferOutLine(stockTransferOutLine.ManualEachQuantityScanned);
                        }
                        else if (quantity > quantityToTransfer)
                        {
                            await DisplayAlert("Warning", $"Manual quantity is bigger than transfered quantity.", "OK");
                        }
                        else if (quantity < quantityToTransfer)
                        {
                            if (await DisplayAlert("Warning",
                                $"Manual quantity is less than transfered quantity, are you sure you want to continue?", "Yes", "No"))
                            {
                                await this.PickStockTransferOutLine(stockTransferOutLine.ManualEachQuantityScanned);
                            }
                        }
                    }
                    else
                    {
                        // Shown through Acr.UserDialogs rather than the page's own DisplayAlert.
                        UserDialogs.Instance.Alert("Empty input", null, null);
                    }
                }
                else
                {
                    await DisplayAlert("Warning", "You must either scan a location or click the skip button before continuing.", "OK");
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Only clears the given page's toolbar.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            page.ToolbarItems.Clear();
        }

        /// <summary>
        /// Clears the scanned, manual and picked quantities and saves the line, then sets the
        /// transfer back to Picking and saves it, so the line counts as outstanding again. Location
        /// confirmation is reset, so the location must be scanned or skipped again before
        /// re-picking.
        /// </summary>
        public async void BtnRepicked_Clicked(object sender, EventArgs args)
        {
            try
            {
                if (validateTransferPickingLocation)
                {
                    this.ScannedLocationLabel.Text = "No";
                    this.ScannedLocationLabel.TextColor = Color.Red;
                }

                StockTransferOutLine stockTransferOutLine = this.ViewModel.StockTransferOutLine;
                stockTransferOutLine.ManualEachQuantityScanned = null;
                stockTransferOutLine.EachQuantityScanned = null;
                stockTransferOutLine.EachQuantityPicked = null;
                await StockTransferOutLineHelper.InsertOrReplaceAsync(stockTransferOutLine);

                StockTransferOut stockTransferOut = stockTransferOutLine.StockTransferOut;
                // Reopens a Picked transfer so picking continues and the completion prompt can
                // appear again.
                stockTransferOut.PickingStatus = PickingStatus.Picking;
                await StockTransferOutHelper.InsertOrReplaceAsync(stockTransferOut);

                await this.UpdateBindings(this.ViewModel);
            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            } 
        }
        public async void  SkipLocationScanningButton_Clicked(object sender, EventArgs args)
        {
            this.ScannedLocationLabel.Text = "Skipped";
            this.ScannedLocationLabel.TextColor = Color.Green;
                StockTransferOutLine stockTransferOutLine = this.ViewModel.StockTransferOutLine;

                // Skipping picks the line straight away only when the scanned total already
                // matches.
                if (Math.Abs(stockTransferOutLine.EachQuantityScanned.GetValueOrDefault()) == Math.Abs(stockTransferOutLine.EachQuantity))
                {
                    // UpdateBindings runs first and, with validation on, resets the label to "No";
                    // the pick that follows does not read the label.
                    await this.UpdateBindings(this.ViewModel);
                    await this.PickStockTransferOutLine(stockTransferOutLine.EachQuantityScanned.GetValueOrDefault());
                }
        } 
    }

}
