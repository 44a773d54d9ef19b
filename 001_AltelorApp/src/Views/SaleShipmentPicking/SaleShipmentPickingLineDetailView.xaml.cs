/*
 * Drives picking of a single sale shipment line from barcode scans and button taps. Each time the
 * page appears it reads two system-reference flags: one gates location scanning and one makes kit
 * lines reject partial quantities. The location state is held only in ScannedLocationLabel's text
 * ("No", "Yes" or "Skipped"), and quantities are refused until it allows them. Once a quantity is
 * accepted, PickSaleShipmentLine records it as picked and saves it. It then moves to the next
 * unpicked line, or marks the shipment Picked and offers finalising options when no lines remain.
 * UpdateBindings rebuilds the screen for the view model's current line, and ResetBinding refreshes
 * the quantity labels after in-memory edits.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Models;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using static Acr.UserDialogs.UserDialogs;
using Xamarin.Essentials;

namespace Altelor.App.Views.SaleShipmentPicking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaleShipmentPickingLineDetailView : ContentPage, IBarCodeHandler
    {
        /// <summary>
        /// Reloaded on every Appearing. When true, a scanned quantity is accepted only once the
        /// location label reads "Yes" or "Skipped". It stays false until the first Appearing
        /// handler has awaited its read.
        /// </summary>
        private bool validateShipmentPickingLocation;

        /// <summary>
        /// When true, PickSaleShipmentLine refuses a partial non-zero quantity on lines whose
        /// BundleLine is not empty.
        /// </summary>
        private bool validateShipmentPickingKit;

        public SaleShipmentPickingLineDetailView()
        {
            InitializeComponent();

            // The handler is an async lambda, so the flags are re-read on each appearance and are
            // not yet set if the user acts before the awaits finish.
            this.Appearing += async (sender, e) =>
            {
                validateShipmentPickingLocation = await SystemReferenceHelper.GetBooleanAsync("VALIDATE-SHIPMENT-PICKING-LOCATION");

                // With location validation off, the location controls are hidden and the skip
                // button is disabled. Every location check tests the flag first, so the label text
                // is never consulted.
                if (!validateShipmentPickingLocation)
                {
                    ScannedLocationLabel.Text = "No";
                    SkipLocationScanningButton.IsEnabled = false;

                    ScannedLocationLabelLabel.IsVisible = false;
                    ScannedLocationGrid.IsVisible = false;
                    ScannedLocationLabel.IsVisible = false;
                    SkipLocationScanningButton.IsVisible = false;
                }

                validateShipmentPickingKit = await SystemReferenceHelper.GetBooleanAsync("VALIDATE-SHIPMENT-PICKING-KIT"); ;

                // Shipment notes come from SelectedObject and pop up again on every appearance
                // whenever they are not empty.
                var saleShipmentLine = this.ViewModel.SelectedObject as SaleShipmentLine;
                if (!string.IsNullOrEmpty(saleShipmentLine?.SaleShipment?.Notes))
                    UserDialogs.Instance.Alert(saleShipmentLine.SaleShipment.Notes, "Shipment Notes", null);
            };

            // Only iOS gets an extra BarcodeScanEntry appended to the main stack layout.
            if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS) (this.MainStackLayout.Children as IList<View>).Add(new BarcodeScanEntry());
        }

        /// <summary>
        /// This is null when BindingContext holds another type. Every member except ResetBinding
        /// dereferences it directly, so the binding context must be set before any handler runs.
        /// </summary>
        private SaleShipmentPickingLineDetailViewModel ViewModel
        {
            get { return this.BindingContext as SaleShipmentPickingLineDetailViewModel; }
        }

        /// <summary>
        /// Accepts a short scan as the final quantity. The scanner path shows this button only for
        /// a whole-number total below the shipped quantity, and UpdateBindings hides it again.
        /// </summary>
        public async void AcceptVarianceButton_Clicked(object sender, EventArgs args)
        {
            try
            {
                var saleShipmentLine = this.ViewModel.SaleShipmentLine;
                // A line never scanned counts as 0. For example, with 10 shipped and nothing
                // scanned, 0 ≤ 10 passes and the line is picked as 0. The kit check in
                // PickSaleShipmentLine also lets a zero through.
                var eachQuantityScanned = saleShipmentLine.EachQuantityScanned ?? 0;

                // Compared as absolute values, as on the scanner path, so negative lines follow the
                // same rule. The message shows UnitQuantityShipped, not the each quantity that was
                // compared.
                if (Math.Abs(eachQuantityScanned) <= Math.Abs(saleShipmentLine.EachQuantityShipped))
                {
                    // This replaces null with 0 so the label shows 0. The line is saved later, by
                    // PickSaleShipmentLine.
                    saleShipmentLine.EachQuantityScanned = eachQuantityScanned;

                    this.ResetBinding();

                    // This is the same location gate as the scanner path. Picking goes ahead when
                    // validation is off or the label reads "Yes" or "Skipped".
                    if (!this.validateShipmentPickingLocation || this.ScannedLocationLabel.Text == "Yes" || this.ScannedLocationLabel.Text == "Skipped")
                        await this.PickSaleShipmentLine(eachQuantityScanned);
                    else
                        await DisplayAlert("Location Required", "You must either scan a location or click the skip button before continuing.", "OK");
                }
                else
                    await DisplayAlert("Quantity Invalid", String.Format("Quantity scanned ({0}) is larger than the required quantity ({1}).", eachQuantityScanned, saleShipmentLine.UnitQuantityShipped), "OK");
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Adds one unit per matching product. A line never scanned (null) counts from 0.
        /// </summary>
        public async void BindProduct(Product product)
        {
            int scannedQuantity = 1;

            // Matching is by product Oid. A match increments the in-memory line and saves it.
            // Unlike the scanner path, there is no comparison with the shipped quantity, no
            // location gate, no picking and no label refresh.
            if (this.ViewModel.SaleShipmentLine.ProductOid == product.Oid)
            {
                this.ViewModel.SaleShipmentLine.EachQuantityScanned = (this.ViewModel.SaleShipmentLine.EachQuantityScanned ?? 0) + scannedQuantity;

                await SaleShipmentLineHelper.InsertOrReplaceAsync(this.ViewModel.SaleShipmentLine);
            }
            else
            {
                UserDialogs.Instance.Alert("Please scan relavant product.", null, null);
            }
        }

        /// <summary>
        /// This is the scanner entry point. A barcode with the "W" prefix is treated as a location.
        /// Any other barcode is resolved against the line's product to find how many units it
        /// represents.
        /// </summary>
        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            try
            {
                var saleShipmentLine = this.ViewModel.SaleShipmentLine;
                var saleShipment = saleShipmentLine.SaleShipment;

                // Scans are ignored while the shipment's picking status is Picked or None. The
                // finally block still marks them as handled.
                if (!new PickingStatus[] { PickingStatus.Picked, PickingStatus.None }.Any(s => s == saleShipment.PickingStatus))
                {
                    var product = saleShipmentLine.Product;

                    // A line without a product ignores the scan silently, apart from being marked
                    // handled.
                    if (product != null)
                    {
                        var barcode = valueBag.Barcode;

                        if (BarcodeHelper.StartsWithPrefix(barcode, "W"))
                        {
                            barcode = BarcodeHelper.RemovePrefix(barcode, "W");

                            var location = await LocationHelper.GetLocationAsync(barcode);

                            if (location != null)
                            {
                                // Only the line's own location sets "Yes". The return still runs
                                // the finally block. A location scan only updates the label and
                                // never picks the line, even when the quantity is already
                                // complete.
                                if (location.Oid == saleShipmentLine.LocationOid)
                                {
                                    this.ScannedLocationLabel.Text = "Yes";
                                    this.ScannedLocationLabel.TextColor = Color.Green;
                                    return;
                                }

                                await DisplayAlert("Warning", "Scanned location '" + location.Code + "' does not match line location.", "OK");
                            }
                            else
                                await DisplayAlert("Warning", "Unknown location barcode '" + barcode + "'.", "OK");
                        }
                        else
                        {
                            // A result of 0 or less is treated as "barcode does not belong to this
                            // product".
                            var scannedQuantity = await ProductHelper.GetAlternateIdUnitQuantity(product, valueBag.Barcode, true);

                            if (scannedQuantity > 0)
                            {
                                // Totals are built from absolute values and the sign is restored
                                // afterwards. For example, with -12 shipped and -6 already
                                // scanned, a barcode worth 6 gives 6 + 6 = 12. The multiplier is
                                // -1, taken from the sign of UnitQuantityShipped, and 12 equals
                                // |-12|. So EachQuantityScanned becomes -12 and the line is picked
                                // as -12.
                                scannedQuantity += Math.Abs(saleShipmentLine.EachQuantityScanned ?? 0);

                                var multiplier = saleShipmentLine.UnitQuantityShipped < 0 ? -1 : 1;
                                var eachQuantityShipped = Math.Abs(saleShipmentLine.EachQuantityShipped);

                                // When the location gate fails, the scanned quantity is discarded
                                // rather than kept. The product must be scanned again after the
                                // location.
                                if (!validateShipmentPickingLocation || ScannedLocationLabel.Text == "Yes" || ScannedLocationLabel.Text == "Skipped")
                                {
                                    // An overscan changes nothing. Its message shows the absolute
                                    // total and the absolute required quantity.
                                    if (scannedQuantity <= eachQuantityShipped)
                                    {
                                        // With 12 shipped, a total of 6 shows the variance button,
                                        // 12 hides it and picks the line, and 2.5 hides it because
                                        // it is not whole.
                                        this.AcceptVarianceButton.IsVisible = (scannedQuantity < eachQuantityShipped && scannedQuantity == (int)scannedQuantity);
                                        saleShipmentLine.EachQuantityScanned = multiplier * scannedQuantity;

                                        this.ResetBinding();

                                        if (scannedQuantity == eachQuantityShipped)
                                            await this.PickSaleShipmentLine(multiplier * scannedQuantity);
                                    }
                                    else
                                        await DisplayAlert("Quantity Invalid", String.Format("Quantity scanned ({0}) is larger than the required quantity ({1}).", scannedQuantity, eachQuantityShipped), "OK");
                                }
                                else
                                    await DisplayAlert("Location Required", "You must either scan a location or click the skip button before continuing.", "OK");
                            }
                            else
                                await DisplayAlert("Barcode Invalid", "Barcode '" + valueBag.Barcode + "' does not match product '" + product.ProductID + "'.", "OK");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                // The scan is marked handled in every case: an ignored status, a mismatch, a
                // success or an exception.
                valueBag.Handled = true;
            }
        }

        /// <summary>
        /// Tapping an outstanding line makes it the current line. The location state goes back to
        /// "No", the page is rebuilt for that line and then scrolled to the top.
        /// </summary>
        public async void OnSaleShipmentPickingLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                if (args.Item is SaleShipmentLineDisplay saleShipmentLineDisplay)
                {
                    var saleShipmentLine = saleShipmentLineDisplay.SaleShipmentLine;

                    this.ViewModel.SelectedObject = saleShipmentLine;

                    if (this.validateShipmentPickingLocation)
                    {
                        this.ScannedLocationLabel.Text = "No";
                        this.ScannedLocationLabel.TextColor = Color.Red;
                    }

                    await this.UpdateBindings(this.ViewModel);

                    await this.ScrollView.ScrollToAsync(x: 0, y: 0, animated: true);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// UpdateBindings calls this with the page itself, so this screen always ends up with no
        /// toolbar items.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            page.ToolbarItems.Clear();
        }

        /// <summary>
        /// Clears every quantity on the line and reopens the shipment for picking. This also lets a
        /// Picked shipment be picked again.
        /// </summary>
        public async void RepickButton_Clicked(object sender, EventArgs args)
        {
            try
            {
                if (this.validateShipmentPickingLocation)
                {
                    this.ScannedLocationLabel.Text = "No";
                    this.ScannedLocationLabel.TextColor = Color.Red;
                }

                var saleShipmentLine = this.ViewModel.SaleShipmentLine;

                // With all three quantities null, UpdateBindings hides Repick again. It shows
                // manual entry, because the shipment is set to Picking below and nothing is
                // picked.
                saleShipmentLine.ManualEachQuantityScanned = default(decimal?);
                saleShipmentLine.EachQuantityScanned = default(decimal?);
                saleShipmentLine.EachQuantityPicked = default(decimal?);

                await SaleShipmentLineHelper.InsertOrReplaceAsync(saleShipmentLine);

                var saleShipment = saleShipmentLine.SaleShipment;
                // Only this line is cleared. Other lines keep their picked quantities, so
                // finishing this line again returns straight to the end-of-picking prompt.
                saleShipment.PickingStatus = PickingStatus.Picking;
                await SaleShipmentHelper.InsertOrReplaceAsync(saleShipment);

                await this.UpdateBindings(this.ViewModel);
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Only this button sets "Skipped". With validation off it is disabled and hidden.
        /// </summary>
        public async void SkipLocationScanningButton_Clicked(object sender, EventArgs args)
        {
            this.ScannedLocationLabel.Text = "Skipped";
            this.ScannedLocationLabel.TextColor = Color.Green;

            var saleShipmentLine = this.ViewModel.SaleShipmentLine;

            // This compares absolute values, so -5 scanned against -5 shipped counts as complete.
            // A null scan against a zero shipped quantity also matches and picks 0.
            if (Math.Abs(saleShipmentLine.EachQuantityScanned ?? 0) == Math.Abs(saleShipmentLine.EachQuantityShipped))
            {
                // UpdateBindings sets the label back to "No" when validation is on, before the
                // pick. PickSaleShipmentLine does not read the label, so the pick still goes
                // ahead.
                await this.UpdateBindings(this.ViewModel);
                await this.PickSaleShipmentLine(saleShipmentLine.EachQuantityScanned ?? 0);
            }
        }

        /// <summary>
        /// Rebuilds the whole screen for the view model's current line and refreshes the labels.
        /// Only when that line is null does it skip straight to the rebinding at the end. Callers
        /// use it after switching lines, re-picking and picking.
        /// </summary>
        public async Task UpdateBindings(SaleShipmentPickingLineDetailViewModel saleShipmentViewModel)
        {
            if (saleShipmentViewModel.SaleShipmentLine is SaleShipmentLine saleShipmentLine)
            {
                SaleShipment saleShipment = saleShipmentLine.SaleShipment;

                saleShipmentViewModel.IsItemPicked = saleShipmentLine.EachQuantityPicked.HasValue;

                // The image is fetched only when connected and is not awaited. The continuation
                // runs on the calling synchronization context so it can touch the image controls,
                // and it may finish after UpdateBindings has returned.
                if (DeviceHelper.IsConnected)
                {
                    // get the product image for the selected product. updates card UI once available.
                    new ProductImageViewModel { SelectedProduct = saleShipmentViewModel.SaleShipmentLine.ProductOid }
                    .ExecuteLoadItemsCommand().ContinueWith(t =>
                    {
                        // update and fill the product image for the selected product
                        saleShipmentViewModel.ProductImage = t.Result;
                        this.ProductImage.Source = saleShipmentViewModel.ProductImage;

                        this.NoProductImageLabel.IsVisible = (saleShipmentViewModel.ProductImage == null);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }

                if (this.validateShipmentPickingLocation)
                {
                    this.ScannedLocationLabel.Text = "No";
                    this.ScannedLocationLabel.TextColor = Color.Red;
                }

                // The variance button is hidden on every rebuild and comes back only after a
                // partial whole-number scan. NextButton's value here is overwritten further down.
                this.AcceptVarianceButton.IsVisible = false;
                this.NextButton.IsVisible = true;

                var saleShipmentLines = await SaleShipmentHelper.GetOutstandingSaleShipmentLinesAsync(saleShipment);
                // The current line is left out of the list, which shows only other lines from
                // GetOutstandingSaleShipmentLinesAsync. A line with nothing picked reads "0 of"
                // followed by its unit quantity.
                var saleShipmentLinesList = saleShipmentLines.Where(l => l.Oid != saleShipmentLine.Oid).Select(l => new SaleShipmentLineDisplay
                {
                    SaleShipmentLine = l,
                    ProductIDWithName = l.Product?.ProductID + " (" + l.ProductName + ")",
                    QuantityWithPrice = String.Format("{0} of {1} {2} picked from location {3}",
                    l.EachQuantityPicked ?? 0, l.UnitQuantityShipped, l.ProductUnit?.Code, l.Location?.Code)
                }).ToList();

                this.OutstandingSaleShipmentLinesListView.ItemsSource = saleShipmentLinesList;
                this.OutstandingSaleShipmentLinesListView.HeightRequest = ViewHelper.GetHeight<SaleShipmentLineDisplay>(this.OutstandingSaleShipmentLinesListView);

                // Manual entry is available only while the shipment is Picking and this line has
                // no picked quantity. Otherwise the read-only label takes its place, and Next
                // follows the entry's visibility.
                this.ManualQtyScannedTextEntry.IsVisible = (saleShipment.PickingStatus == PickingStatus.Picking && saleShipmentLine.EachQuantityPicked == null);
                this.ManualEachQuantityScannedLabel.IsVisible = !this.ManualQtyScannedTextEntry.IsVisible;
                this.NextButton.IsVisible = this.ManualQtyScannedTextEntry.IsVisible;
                this.ManualQtyScannedTextEntry.Text = Convert.ToString(saleShipmentLine.ManualEachQuantityScanned);

                // Re-pick is offered only while Picking or Picked, and only when the line has some
                // quantity recorded.
                this.RepickButton.IsVisible = (saleShipment.PickingStatus == PickingStatus.Picking || saleShipment.PickingStatus == PickingStatus.Picked) &&
                (saleShipmentLine.ManualEachQuantityScanned != null || (saleShipmentLine.EachQuantityScanned ?? 0) != 0 || saleShipmentLine.EachQuantityPicked != null);

                // Line notes pop up on every rebuild, including when picking moves on to a line
                // that has notes.
                if (!string.IsNullOrEmpty(saleShipmentLine.Notes))
                    UserDialogs.Instance.Alert(saleShipmentLine.Notes, "Line Notes", null);
            }

            // The context is assigned after all of the above, so ResetBinding and the toolbar
            // refresh act on the view model passed in.
            this.BindingContext = saleShipmentViewModel;

            this.ResetBinding();
            this.PopulateToolbarItems(this);
        }

        /// <summary>
        /// Records the picked quantity and saves the line. The rest runs only while the shipment is
        /// Picking: it moves to the next unpicked line, or finishes the shipment when none remain.
        /// Every caller on this page passes a non-null quantity.
        /// </summary>
        private async Task PickSaleShipmentLine(decimal? eachQuantityPicked)
        {
            var saleShipmentLine = this.ViewModel.SaleShipmentLine;

            if (validateShipmentPickingKit && !string.IsNullOrEmpty(saleShipmentLine.BundleLine))
            {
                // A kit line needs the full quantity, though null and zero pass. With 4 shipped, 2
                // is refused and nothing is saved, while 0 or -4 is accepted.
                if (eachQuantityPicked != null && eachQuantityPicked != 0 && Math.Abs(saleShipmentLine.EachQuantityShipped) != Math.Abs(((decimal)eachQuantityPicked)))
                {
                    await DisplayAlert("Quantity Invalid", string.Format("Kit Item cannot ship partially, Quantity {0} required.", saleShipmentLine.EachQuantityShipped), "OK");
                    return;
                }
            }

            saleShipmentLine.EachQuantityPicked = eachQuantityPicked;

            await SaleShipmentLineHelper.InsertOrReplaceAsync(saleShipmentLine);

            var saleShipment = saleShipmentLine.SaleShipment;

            // When the status is already Picked, for example after an earlier finish, the line is
            // saved but nothing moves on or rebinds.
            if (saleShipment.PickingStatus == PickingStatus.Picking)
            {
                var saleShipmentLines = await SaleShipmentHelper.GetSaleShipmentLinesAsync(saleShipment);
                var outstandingSaleShipmentLine = saleShipmentLines.Find(l => l.EachQuantityPicked == null && l.LineNumber > saleShipmentLine.LineNumber) ??
                saleShipmentLines.Find(l => l.EachQuantityPicked == null);

                if (outstandingSaleShipmentLine == null)
                {
                    // process decides both whether EndPicking runs and whether the page navigates
                    // away afterwards. It is cleared when the consignment page takes over or the
                    // consignment prompt is cancelled.
                    var process = true;
                    var ifsMobile = false;
                    var ifsEnabled = false;
                    // The status is saved as Picked before the user is asked. Answering No or
                    // cancelling still leaves the shipment Picked.
                    saleShipment.PickingStatus = PickingStatus.Picked;

                    await SaleShipmentHelper.InsertOrReplaceAsync(saleShipment);

                    if (await this.DisplayAlert("Finalise Picking?", "All shipment lines have been picked, do you want to end picking?", "Yes", "No"))
                    {
                        var options = new List<(EndSaleShipmentPickingOption, string)>();

                        var customer = saleShipment.Customer;
                        ifsEnabled = await SystemReferenceHelper.GetBooleanAsync("IFS-ENABLED-SHIPMENTS");
                        // The invoice option is allowed when IFS-ENABLED-SHIPMENTS is off, or when
                        // both it and IFS-ENABLED-MOBILE are on. Shipments on alone gives no
                        // invoice option.
                        var allowInvoiceOption = !ifsEnabled;
                        ifsMobile = await SystemReferenceHelper.GetBooleanAsync("IFS-ENABLED-MOBILE");

                        if (ifsEnabled && ifsMobile)
                            allowInvoiceOption = true;

                        // A paid order qualifies on its own. Otherwise the customer needs an
                        // invoice mode other than ManualInvoicing and a CustomerTender other than
                        // -1.
                        if (allowInvoiceOption && (saleShipment.PaidOrder || (customer != null && customer.InvoiceMode != InvoiceMode.ManualInvoicing && customer.CustomerTender != -1)))
                            options.Add((EndSaleShipmentPickingOption.FinaliseShipmentAndInvoice, "Finalise Shipment and Invoice"));

                        // These two options are always offered, in this order, after the optional
                        // invoice option.
                        options.Add((EndSaleShipmentPickingOption.FinaliseShipmentOnly, "Finalise Shipment Only"));
                        options.Add((EndSaleShipmentPickingOption.LeaveShipmentOpen, "Leave Shipment Open"));

                        // Answering No, cancelling, or an empty result all skip EndPicking but
                        // leave process true, so the navigation below still happens.
                        var result = await this.DisplayActionSheet("Options", "CANCEL", null, options.Select(t => t.Item2).ToArray());

                        if (!string.IsNullOrEmpty(result) && result.ToUpper() != "CANCEL")
                        {
                            // The chosen label is mapped back to its option. The labels are
                            // distinct, so First finds exactly one.
                            EndSaleShipmentPickingOption option = options.First(t => t.Item2 == result).Item1;

                            // LeaveShipmentOpen skips the consignment step and goes straight to
                            // EndPicking.
                            if (option != EndSaleShipmentPickingOption.LeaveShipmentOpen)
                            {
                                await Task.Run(() => Task.Delay(100)); // prevent re-display issues on android

                                // With both IFS flags on, the consignment header page receives
                                // this page and the chosen option. EndPicking and the navigation
                                // here are skipped.
                                if (ifsEnabled && ifsMobile)
                                {
                                    var consignmentHeaderViewModel = new ConsignmentHeaderViewModel() { SelectedObject = saleShipment };
                                    var consignmentHeaderView = new ConsignmentHeaderView(this, option);

                                    await consignmentHeaderView.UpdateBindings(consignmentHeaderViewModel);

                                    await this.Navigation.PushAsync(new ContentPage() { Content = consignmentHeaderView }, true);
                                    process = false;
                                }
                                else
                                {
                                    // The count starts at 0, and text that cannot be parsed also
                                    // leaves 0 through TryParse. Cancelling the prompt stops both
                                    // EndPicking and the navigation, leaving the shipment saved as
                                    // Picked.
                                    saleShipment.ConsignmentItems = 0;
                                    var promptConfig = new PromptConfig { Title = "Consignment Items", InputType = InputType.NumericPassword, Message = "Number of consignment items" };
                                    var promptResult = await UserDialogs.Instance.PromptAsync(promptConfig);

                                    if (promptResult.Ok)
                                    {
                                        int.TryParse(promptResult.Text, out int items);
                                        saleShipment.ConsignmentItems = items;
                                    }
                                    else
                                        process = false;
                                }
                            }

                            if (process)
                                await SaleShipmentHelper.EndPicking(saleShipment, option.ToString());
                        }
                    }

                    if (process)
                    {
                        if (this.Navigation.NavigationStack.Count > 0)
                            ViewHelper.ClearInitialization();

                        // Outside the master page the page pops to the root. Inside it, the
                        // left-hand shipment list is searched with an empty term, its selection
                        // event is raised, and this page is rebuilt.
                        if (!ViewHelper.IsMasterPage(this))
                            await this.Navigation.PopToRootAsync(animated: true);
                        else
                        {
                            var left = AltelorApplication.MasterPage.GetLeftNavigator();

                            if (left?.Content is SaleShipmentPickingListView saleShipmentListView)
                            {
                                await saleShipmentListView.SearchList(String.Empty, null);
                                saleShipmentListView.RaiseSelectedItemChangedEvent();
                                await this.UpdateBindings(this.ViewModel);
                            }
                        }
                    }
                }
                else
                {
                    // Picking moves straight to the chosen outstanding line, and UpdateBindings
                    // resets the location state and shows that line.
                    this.ViewModel.SelectedObject = outstandingSaleShipmentLine;
                    this.EachQuantityScannedLabel.Focus();
                    await this.UpdateBindings(this.ViewModel);
                }
            }
        }

        /// <summary>
        /// Pushes the in-memory line quantities to the screen without saving. An empty property
        /// name tells bindings that every property changed, and the three labels are also set
        /// directly; a null quantity shows as an empty string.
        /// </summary>
        private void ResetBinding()
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.OnPropertyChanged(string.Empty);

                if (this.ViewModel.SaleShipmentLine is SaleShipmentLine saleShipmentLine)
                {
                    this.EachQuantityScannedLabel.Text = Convert.ToString(saleShipmentLine.EachQuantityScanned);
                    this.ManualEachQuantityScannedLabel.Text = Convert.ToString(saleShipmentLine.ManualEachQuantityScanned);
                    this.EachQuantityPickedLabel.Text = Convert.ToString(saleShipmentLine.EachQuantityPicked);
                }
            }
        }
    }
}
