/*
 * Drives the put-away screen for one purchase receipt line: the user picks, defaults or scans a
 * put-away location, confirms the product by scanning or skipping, then confirms to save the
 * location on the line. The location button's text is the state shared by these steps, and Confirm
 * resolves the location again from that code. UpdateBindings is the central refresh: it resets the
 * button states and product-scanned label from the view model's current line, rebuilds the list of
 * other outstanding lines and, when online, starts background loads of stock quantity and product
 * image. Confirming, tapping another line or splitting all end with UpdateBindings. Confirming the
 * last line without a location marks the receipt Picked and then leaves the page or refreshes the
 * master list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Acr.UserDialogs;

using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.App.Views.Locations;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.PurchaseReceipts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchaseReceiptLineDetailView : ContentPage, IBarCodeHandler
    {
        public PurchaseReceiptLineDetailView()
        {
            InitializeComponent();

            // Fills the location button from the database only when the line's PutAwayLocation
            // object is already set; a null Oid is passed as -1 and a missing location leaves the
            // button text unchanged.
            Appearing += async (sender, e) =>
            {
                if (ViewModel != null)
                {
                    PurchaseReceiptLine purchaseReceiptLine = ViewModel.PurchaseReceiptLine;

                    if (purchaseReceiptLine?.PutAwayLocation != null)
                    {
                        Location location = await DatabaseHelper.GetObjectByKey<Location>(DatabaseHelper.GetAsyncConnection(),
                            purchaseReceiptLine.PutAwayLocationOid.GetValueOrDefault(-1));

                        if (location != null)
                        {
                            PutAwayLocationButton.Text = location.Code;
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Read from BindingContext on every access, so it follows the context that UpdateBindings
        /// assigns; it is null whenever the context is another type.
        /// </summary>
        private PurchaseReceiptLineDetailViewModel ViewModel => BindingContext as PurchaseReceiptLineDetailViewModel;

        /// <summary>
        /// The checks run in order: a location must be present before the product check is reached.
        /// Only the text "No" blocks, so both "Yes" from a scan and "Skipped" let the line be
        /// saved.
        /// </summary>
        public async void ConfirmButton_Clicked(object sender, EventArgs args)
        {
            PurchaseReceiptLine purchaseReceiptLine = ViewModel.PurchaseReceiptLine;

            if (string.IsNullOrEmpty(PutAwayLocationButton.Text))
            {
                await DisplayAlert("Warning", "Please scan/pick a put away location.", "OK");
            }
            else if (ProductScannedLabel.Text == "No")
            {
                await DisplayAlert("Warning", "Product scanned is not checked, please scan the product.", "OK");
            }
            else
            {
                // The code is looked up again whether it came from the default button, the lookup
                // page or a scan, so all three paths go through the same resolution.
                string code = PutAwayLocationButton.Text;
                Location location = await LocationHelper.GetLocationAsync(code);

                if (location != null)
                {
                    purchaseReceiptLine.PutAwayLocationOid = location.Oid;
                    await PurchaseReceiptLineHelper.CreateOrUpdateAsync(purchaseReceiptLine);

                    PurchaseReceipt purchaseReceipt = purchaseReceiptLine.PurchaseReceipt;

                    // Outside Picking the location is saved, but the page neither advances to
                    // another line nor refreshes.
                    if (purchaseReceipt.PutAwayStatus == PutAwayStatus.Picking)
                    {
                        // The next line is the first line of the receipt whose put-away location
                        // is still null; the current line was just given one and saved, so it
                        // cannot be chosen again.
                        PurchaseReceiptLine nextLine =
                            (await PurchaseReceiptHelper.GetPurchaseReceiptLinesAsync(purchaseReceipt)).Find(l => !l.PutAwayLocationOid.HasValue);

                        if (nextLine == null)
                        {
                            // The status is set to Picked and saved before the prompt. Even if
                            // the user answers No, scanning and editing are locked from then on,
                            // because both require a running put-away.
                            purchaseReceipt.PutAwayStatus = PutAwayStatus.Picked;
                            await PurchaseReceiptHelper.InsertOrReplaceAsync(purchaseReceipt);

                            if (await DisplayAlert("Information", "All the lines are scanned, do you want to end stock put away?", "Yes", "No"))
                            {
                                await PurchaseReceiptHelper.EndPutAwayAsync(purchaseReceipt);
                            }

                            // Initialization is cleared only while the navigation stack holds at
                            // least one page.
                            if (Navigation.NavigationStack.Count > 0)
                            {
                                ViewHelper.ClearInitialization();
                            }
                            
                            // Outside the master layout the user is sent back to the root page; in
                            // the master layout the left list is searched with empty text and its
                            // selection event raised, so it shows the receipt's new status.
                            if (!ViewHelper.IsMasterPage(this))
                            {
                                await Navigation.PopToRootAsync(true);
                            }

                            else
                            {
                                Frame leftNavigatorFrame = AltelorApplication.MasterPage.GetLeftNavigator();

                                if (leftNavigatorFrame?.Content is PurchaseReceiptListView)
                                {
                                    var listView = (PurchaseReceiptListView) leftNavigatorFrame.Content;

                                    if (listView != null)
                                    {
                                        await listView.SearchList(string.Empty);
                                        listView.RaiseSelectedItemChangedEvent();
                                        // Refreshing the same line now disables the location and
                                        // confirm buttons, because the receipt is Picked.
                                        await UpdateBindings(ViewModel);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Switching the selected line and refreshing resets the
                            // product-scanned label to "No", so each line needs its own scan or
                            // skip.
                            ViewModel.SelectedObject = nextLine;
                            await UpdateBindings(ViewModel);
                        }
                    }
                }
                else
                {
                    await DisplayAlert("Warning", $"Unknown location '{code}'.", "OK");
                }
            }
        }

        /// <summary>
        /// Only fills the button with the line's receiving location code; nothing is saved until
        /// Confirm.
        /// </summary>
        public void DefaultPutAwayLocationButton_Clicked(object sender, EventArgs args)
        {
            PurchaseReceiptLine purchaseReceiptLine = ViewModel.PurchaseReceiptLine;

            if (purchaseReceiptLine?.Location != null)
            {
                PutAwayLocationButton.Text = purchaseReceiptLine.Location.Code;
                SkipProductScanningButton.IsEnabled = !purchaseReceiptLine.PutAwayLocationOid.HasValue;
            }
        }

        /// <summary>
        /// A scan is used only when the receipt is in neither Picked nor Ready. The barcode is
        /// tried first as a location after removing the "W" prefix, then as a product through its
        /// alternate ID. Handled is set only when one of these is recognised, so an unknown code
        /// leaves it unset.
        /// </summary>
        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            try
            {
                PurchaseReceiptLine purchaseReceiptLine = ViewModel.PurchaseReceiptLine;
                PurchaseReceipt purchaseReceipt = purchaseReceiptLine.PurchaseReceipt;

                // For example, Ready shows a warning asking the user to start picking, while
                // Picked ignores the scan with no message.
                if (!new[] {PutAwayStatus.Picked, PutAwayStatus.Ready}.Any(s => s == purchaseReceipt.PutAwayStatus))
                {
                    Location location = await LocationHelper.GetLocationAsync(BarcodeHelper.RemovePrefix(valueBag.Barcode, "W")); 

                    if (location != null)
                    {
                        PutAwayLocationButton.Text = location.Code;

                        valueBag.Handled = true;
                    }
                    else
                    {
                        (Product product, _) = await ProductHelper.GetAlternateIdUnitQuantity(valueBag.Barcode);

                        if (product != null)
                        {
                            // Only the line's own product turns the label green "Yes"; a different
                            // product shows a warning but still counts as handled.
                            if (product.Oid == purchaseReceiptLine.ProductOid)
                            {
                                ProductScannedLabel.Text = "Yes";
                                ProductScannedLabel.TextColor = Color.Green;
                            }
                            else
                            {
                                await DisplayAlert("Warning", $"Scanned product doesn't match line product.", "OK");
                            }
                            
                            valueBag.Handled = true;
                        }
                        else
                        {
                           await DisplayAlert("Warning", $"Unknown bar code '{valueBag.Barcode}'.", "OK");
                        }
                    }
                }
                else if (purchaseReceipt.PutAwayStatus == PutAwayStatus.Ready)
                {
                    await DisplayAlert("Warning", $"Please click the start picking button first before scanning.", "OK");
                }
            }
            catch (Exception e)
            {
                // Errors go to the shared error display instead of reaching the scanner's caller.
                AltelorMaster.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Tapping a row in the outstanding list makes that line the current one, refreshes the
        /// page and scrolls to the top, where the detail fields are.
        /// </summary>
        public async void OnPurchaseReceiptLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                if (args.Item is PurchaseReceiptLineDisplay purchaseReceiptLineDisplayItem)
                {
                    ViewModel.SelectedObject = purchaseReceiptLineDisplayItem.PurchaseReceiptLine;
                    await UpdateBindings(ViewModel);
                    await ScrollView.ScrollToAsync(0, 0, true);
                }
            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Leaves the page with no toolbar items; UpdateBindings calls this at the end of every
        /// refresh.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            page.ToolbarItems.Clear();
        }

        /// <summary>
        /// The lookup is limited to the receipt's site when the receipt is known; choosing a
        /// location sets the button text and pops the lookup page.
        /// </summary>
        public async void PutAwayLocationButton_Clicked(object sender, EventArgs args)
        {
            var locationLookupView = new LocationLookupView();
            LocationLookupViewModel viewModel = locationLookupView.ViewModel;

            if (ViewModel?.PurchaseReceiptLine?.PurchaseReceipt != null)
            {
                viewModel.Site = ViewModel.PurchaseReceiptLine.PurchaseReceipt.SiteOid;
            }

            locationLookupView.OnSelected += async (sender2, args2) =>
            {
                Location location = args2.Data;

                if (location != null)
                {
                    PutAwayLocationButton.Text = location.Code;
                    // Enabling depends on the location saved on the line, not on the location just
                    // chosen.
                    SkipProductScanningButton.IsEnabled = !ViewModel.PurchaseReceiptLine.PutAwayLocationOid.HasValue;
                    await Navigation.PopAsync(true);
                }
            };

            await Navigation.PushAsync(locationLookupView, true);
        }

        public void SkipProductScanningButton_Clicked(object sender, EventArgs args)
        {
            // "Skipped" passes Confirm, because Confirm blocks only on "No".
            ProductScannedLabel.Text = "Skipped";
            ProductScannedLabel.TextColor = Color.Green;
        }

        /// <summary>
        /// Splits part of the received quantity into a new line.
        /// </summary>
        public async void SplitButton_Clicked(object sender, EventArgs args)
        {
            PurchaseReceiptLine purchaseReceiptLine = ViewModel.PurchaseReceiptLine;

            PromptResult result = await UserDialogs.Instance.PromptAsync("Quantity", inputType: InputType.Number);

            if (result.Ok)
            {
                // A failed parse leaves quantity at 0, which the next check rejects.
                int.TryParse(result.Text, out int quantity);

                // The quantity must be positive and strictly below the received quantity. For
                // example, with 10 received, entering 4 leaves 6 on this line and creates a line
                // of 4, while entering 10 or 0 shows the invalid-quantity alert.
                if (quantity > 0 && purchaseReceiptLine.UnitQuantityReceived > quantity)
                {
                    purchaseReceiptLine.UnitQuantityReceived -= quantity;

                    await PurchaseReceiptLineHelper.CreateOrUpdateAsync(purchaseReceiptLine);

                    // The new line copies product, unit, receipt, price and tax but gets no
                    // put-away location, so it stays outstanding and Confirm can later pick it as
                    // the next line.
                    await PurchaseReceiptLineHelper.CreateOrUpdateAsync(new PurchaseReceiptLine
                    {
                        ProductOid = purchaseReceiptLine.Product.Oid,
                        ProductName = purchaseReceiptLine.ProductName,
                        ProductUnitOid = purchaseReceiptLine.ProductUnit.Oid,
                        PurchaseReceiptOid = purchaseReceiptLine.PurchaseReceipt.Oid,
                        UnitPriceIncTax = purchaseReceiptLine.UnitPriceIncTax,
                        UnitQuantityReceived = quantity,
                        UnitTax = purchaseReceiptLine.UnitTax
                    });

                    // The refresh adds the new line to the outstanding list.
                    await UpdateBindings(ViewModel);
                }
                else
                {
                    UserDialogs.Instance.Alert($"Invalid quantity {result.Text}");
                }
            }
        }

        public async Task UpdateBindings(PurchaseReceiptLineDetailViewModel purchaseReceiptLineDetailViewModel)
        {
            // With no current line, only the binding context, the property refresh and the toolbar
            // are updated.
            if (purchaseReceiptLineDetailViewModel.PurchaseReceiptLine != null)
            {
                PurchaseReceiptLine purchaseReceiptLine = purchaseReceiptLineDetailViewModel.PurchaseReceiptLine;

                PurchaseReceipt purchaseReceipt = purchaseReceiptLine.PurchaseReceipt;

                // Cleared first, so a line without a put-away location shows empty text, which
                // Confirm treats as no location chosen.
                PutAwayLocationButton.Text = string.Empty;

                if (purchaseReceiptLine?.PutAwayLocation != null)
                {
                    if (!purchaseReceiptLine.PutAwayLocationOid.HasValue)
                    {
                        purchaseReceiptLine.PutAwayLocation = await DatabaseHelper.GetAsyncConnection()
                            .Table<Location>().Where(l => l.Oid == purchaseReceiptLine.PutAwayLocationOid).FirstOrDefaultAsync();
                    }

                    PutAwayLocationButton.Text = purchaseReceiptLine.PutAwayLocation != null ? purchaseReceiptLine.PutAwayLocation.Code : string.Empty;
                }

                // Quantity and image load only when the device is connected. Neither call is
                // awaited, so UpdateBindings can return before they finish. Their continuations
                // run on the captured UI context, so the labels and image are set on that thread.
                if (DeviceHelper.IsConnected)
                {
                    ProductLocationHelper.GetQuantityInLocationAsync(purchaseReceiptLine.ProductOid, purchaseReceiptLine.LocationOid)
                        .ContinueWith(task =>
                            {
                                try
                                {
                                    // The result is cast to int, dropping any fraction. If the
                                    // load failed, reading Result throws, the label shows N/A and
                                    // the exception is rethrown into the continuation's task.
                                    QuantityInLocationLabel.Text = Convert.ToString((int) task.Result);
                                }
                                catch (Exception)
                                {
                                    QuantityInLocationLabel.Text = "N/A";
                                    throw;
                                }
                            },
                            TaskScheduler.FromCurrentSynchronizationContext());

                    var productImageViewModel = new ProductImageViewModel
                    {
                        SelectedProduct = purchaseReceiptLineDetailViewModel.PurchaseReceiptLine.ProductOid
                    };

                    productImageViewModel.ExecuteLoadItemsCommand()
                        .ContinueWith(
                            t =>
                            {
                                purchaseReceiptLineDetailViewModel.ProductImage = t.Result;
                                ProductImage.Source = purchaseReceiptLineDetailViewModel.ProductImage;
                                NoProductImageLabel.IsVisible = purchaseReceiptLineDetailViewModel.ProductImage == null;
                            },
                            TaskScheduler.FromCurrentSynchronizationContext());
                }

                var purchaseReceiptLineDisplays = new List<PurchaseReceiptLineDisplay>();

                // The list holds the receipt's outstanding lines except the current one. Each row
                // shows product ID with name, and quantity with unit and receiving location.
                foreach (PurchaseReceiptLine line in (await PurchaseReceiptHelper.GetOutstandingPurchaseReceiptLinesAsync(purchaseReceipt)).Where(l => l.Oid != purchaseReceiptLine.Oid))
                {
                    var purchaseReceiptLineDisplay = new PurchaseReceiptLineDisplay
                    {
                        PurchaseReceiptLine = line,
                        ProductIDWithName = $"{(line.Product != null ? line.Product.ProductID : string.Empty)} ({line.ProductName})",
                        QuantityWithPrice = $"{line.UnitQuantityReceived} of {(line.ProductUnit != null ? line.ProductUnit.Code : string.Empty)} put away to location {(line.Location != null ? line.Location.Code : string.Empty)}"
                    };

                    purchaseReceiptLineDisplays.Add(purchaseReceiptLineDisplay);
                }

                outstandingPurchaseReceiptLinesListView.ItemsSource = purchaseReceiptLineDisplays;
                // The height is worked out after ItemsSource is set, so it reflects the new rows.
                outstandingPurchaseReceiptLinesListView.HeightRequest = ViewHelper.GetHeight<PurchaseReceiptLineDisplay>(outstandingPurchaseReceiptLinesListView);

                // Editing is blocked while the receipt is Picked or Ready. Each button below also
                // needs the line to have no saved location. Use Default additionally needs a
                // ServerOid other than -1, and Split needs more than one unit, since a split must
                // leave at least one unit on each line.
                bool canEdit = !new[] {PutAwayStatus.Picked, PutAwayStatus.Ready}.Any(s => s == purchaseReceipt.PutAwayStatus);
                PutAwayLocationButton.IsEnabled = canEdit && !purchaseReceiptLine.PutAwayLocationOid.HasValue;
                ConfirmButton.IsEnabled = canEdit && !purchaseReceiptLine.PutAwayLocationOid.HasValue;
                UseDefaultButton.IsEnabled = purchaseReceiptLine.ServerOid != -1 && !purchaseReceiptLine.PutAwayLocationOid.HasValue;
                SplitButton.IsEnabled = purchaseReceiptLine.UnitQuantityReceived > decimal.One && !purchaseReceiptLine.PutAwayLocationOid.HasValue;

                UnitQuantityReceivedLabel.Text = Convert.ToString(purchaseReceiptLine.UnitQuantityReceived);

                // The scan state is reset to red "No" on every refresh, even when the line has not
                // changed.
                ProductScannedLabel.Text = "No";
                ProductScannedLabel.TextColor = Color.Red;
                SkipProductScanningButton.IsEnabled = !purchaseReceiptLine.PutAwayLocationOid.HasValue;
            }

            // The context is assigned after the controls are set. ResetBinding then raises
            // PropertyChanged with an empty name, which tells bindings that all properties have
            // changed.
            BindingContext = purchaseReceiptLineDetailViewModel;
            ResetBinding();
            PopulateToolbarItems(this);
        }

        private void ResetBinding() => ViewModel?.OnPropertyChanged(string.Empty);
    }
}
