/*
 * Shows one sale shipment's header and lines and drives its picking workflow from two buttons and
 * a tappable line list. UpdateBindings loads the picker, entered-by user, customer and lines from
 * local storage. It marks a Picking shipment Picked once every line has a picked quantity,
 * builds the display rows, and then sets button visibility through PopulateToolbarItems. Start
 * Picking claims the shipment on the server or opens the next unpicked line. End Picking offers
 * finalise options based on system references and customer settings, captures consignment details,
 * and calls SaleShipmentHelper.EndPicking. Each button handler disables its button while running
 * and re-enables it in finally.
 */
using Acr.UserDialogs;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.App.BusinessLogic;

namespace Altelor.App.Views.SaleShipmentPicking
{
    public partial class SaleShipmentPickingDetailView : ScrollView, IDetailView
    {
        /// <summary>
        /// Null until UpdateBindings has assigned BindingContext, so the handlers below rely on
        /// UpdateBindings having run first.
        /// </summary>
        private SaleShipmentPickingDetailViewModel ViewModel { get { return BindingContext as SaleShipmentPickingDetailViewModel; } }
        public Page Owner { get; set; }
        public Page Page { get; set; }

        public string Title { get { return "Sale Shipment Picking"; } }
        public View View { get { return this; } }

        BaseViewModel IDetailView.ViewModel { get { return ViewModel; } }

        public SaleShipmentPickingDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handlers are async void, so every exception is caught here and shown rather than
        /// propagated to the caller.
        /// </summary>
        public async void EndPickingButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Disabling the button stops a second tap from starting an overlapping run; the
                // finally block always turns it back on.
                EndPickingButton.IsEnabled = false;

                var saleShipment = ViewModel.SelectedSaleShipment;
                var options = new List<(EndSaleShipmentPickingOption, string)>();

                var customer = saleShipment.Customer;

                    // Invoice is allowed when shipment IFS is off, or when both IFS flags are on:
                    // off gives allowed, on with mobile on gives allowed, and on with mobile off
                    // gives not allowed.
                    bool ifsEnabled = (await SystemReferenceHelper.GetBooleanAsync("IFS-ENABLED-SHIPMENTS"));

                    bool allowInvoiceOption = !ifsEnabled;

                    bool ifsMobile = (await SystemReferenceHelper.GetBooleanAsync("IFS-ENABLED-MOBILE"));
                    if (ifsEnabled && ifsMobile)
                    {
                        allowInvoiceOption = true;
                    }

                    if (allowInvoiceOption)
                    {
                        // Even when allowed, Invoice is only offered for a paid order, or for a
                        // known customer whose invoice mode is not ACCOUNT and whose
                        // CustomerTender is not -1.
                        if (saleShipment.PaidOrder || 
                            (customer != null && 
                                customer.InvoiceMode != InvoiceMode.BatchInvoicing &&
                                customer.CustomerTender != -1))
                        {
                            options.Add((EndSaleShipmentPickingOption.FinaliseShipmentAndInvoice, "Finalise Shipment and Invoice"));
                        }
                    }

                // These two choices are always added, so the sheet never lacks a finalise choice.
                options.Add((EndSaleShipmentPickingOption.FinaliseShipmentOnly, "Finalise Shipment Only"));
                options.Add((EndSaleShipmentPickingOption.LeaveShipmentOpen, "Leave Shipment Open"));

                // The sheet returns the chosen label text, which is mapped back to an option
                // below; cancelling yields the cancel text or an empty result.
                var action = await Owner.DisplayActionSheet(
                    "Options",
                    "CANCEL",
                    null,
                    options.Select(t => t.Item2).ToArray());

                if (!string.IsNullOrEmpty(action) && action.ToUpper() != "CANCEL")
                {
                    bool process = true;
                    // The labels are all distinct, so matching on text finds exactly the option
                    // that was picked.
                    var option = options.First(t => t.Item2 == action).Item1;

                    // Leaving the shipment open skips consignment capture and goes straight to
                    // EndPicking with "Open".
                    if (option != EndSaleShipmentPickingOption.LeaveShipmentOpen)
                    {
                        await Task.Run(() => Task.Delay(100));

                        // With both IFS flags on, the consignment screen is pushed with the chosen
                        // option and process is cleared, so this handler does not call EndPicking
                        // on that path.
                        if (ifsEnabled && ifsMobile)
                        {
                            ConsignmentHeaderViewModel consignmentHeaderViewModels = new ConsignmentHeaderViewModel();

                            consignmentHeaderViewModels.SelectedObject = saleShipment;
                            ConsignmentHeaderView consignmentHeaderView = new ConsignmentHeaderView(Owner, option);
                            await consignmentHeaderView.UpdateBindings(consignmentHeaderViewModels);
                            await Navigation.PushAsync(new ContentPage { Content = consignmentHeaderView, Title = "Consignments" });
                            process = false;
                        }
                        else {
                            var promptConfig = new PromptConfig
                            {
                                Title = "Consignment Items",
                                InputType = InputType.NumericPassword,
                                Message = "Number of consignment items"
                            };

                            var response = await UserDialogs.Instance.PromptAsync(promptConfig);
                            if (response.Ok)
                            {
                                // A failed parse leaves quantity at 0, so empty or non-numeric
                                // input stores 0 consignment items.
                                int.TryParse(response.Text, out int quantity);
                                saleShipment.ConsignmentItems = quantity;
                            }
                            else
                            {
                                // Cancelling the prompt abandons the finalise, and nothing is
                                // sent.
                                process = false;
                            }
                        }
                    }

                    if (process)
                    {
                        // The enum name is passed as text, for example "Invoice" or "Shipment".
                        await SaleShipmentHelper.EndPicking(ViewModel.SelectedSaleShipment, option.ToString());
                        // On phones with pages on the stack the view is popped; otherwise it is
                        // reloaded so the status and buttons reflect the new state.
                        if (AltelorApplication.DeviceIdiom == TargetIdiom.Phone && Navigation.NavigationStack.Count > 0)
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            await UpdateBindings(ViewModel);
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
                EndPickingButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Only taps on SaleShipmentLineDisplay rows open a detail view; other items are ignored.
        /// </summary>
        public async void OnSaleShipmentPickingLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                if (args.Item is SaleShipmentLineDisplay saleShipmentPickingLine)
                {
                    SaleShipmentPickingLineDetailViewModel model = new SaleShipmentPickingLineDetailViewModel();

                    SaleShipmentLine line = saleShipmentPickingLine.SaleShipmentLine;
                    // Links the tapped line back to the shipment object currently shown before the
                    // line detail view is built from it.
                    line.SaleShipment = ViewModel.SelectedSaleShipment;

                    model.SelectedObject = line;

                    SaleShipmentPickingLineDetailView saleShipmentLineDetails = new SaleShipmentPickingLineDetailView();
                    await saleShipmentLineDetails.UpdateBindings(model);

                    await Navigation.PushAsync(saleShipmentLineDetails);
                }
            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// When no shipment is selected, visibility is left unchanged.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            if (ViewModel?.SelectedSaleShipment != null)
            {
                // Start is shown for None and Picking, and End only for Picked. Both
                // share grid row 11, so at most one is visible, and neither is for other statuses.
                StartPickingButton.IsVisible = new PickingStatus[] { PickingStatus.None, PickingStatus.Picking }
                    .Any(s => ViewModel.SelectedSaleShipment.PickingStatus == s);

                EndPickingButton.IsVisible = ViewModel.SelectedSaleShipment.PickingStatus == PickingStatus.Picked;
            }
        }


        /// <summary>
        /// Starts or continues picking the selected shipment
        /// </summary>     
        public async void StartPickingButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                StartPickingButton.IsEnabled = false;

                var saleShipment = ViewModel.SelectedSaleShipment;

                // For a not-started shipment the current picker is read from the server, not from
                // local data, so a claim made on another device is seen.
                if (saleShipment.PickingStatus == PickingStatus.None)
                {
                    var response = await AppServiceHelper.SendAsync<AppGetSaleShipmentPicker, AppGetSaleShipmentPickerResponse>(new AppGetSaleShipmentPicker()
                    {
                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                        SaleShipment = new SaleShipment()
                        {
                            Oid = ViewModel.SelectedSaleShipment.Oid
                        }
                    });

                    var picker = response.Picker;

                    // Proceeds when the shipment is unclaimed or already claimed by the logged-in
                    // user; only the unclaimed case sends the claim request.
                    if (picker == null || picker.Oid == AltelorApplication.LoggedUser.Oid)
                    {
                        if (picker == null)
                        {
                            await AppServiceHelper.SendAsync<AppSetSaleShipmentPicker, bool>(new AppSetSaleShipmentPicker()
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                SaleShipment = new SaleShipment()
                                {
                                    Oid = ViewModel.SelectedSaleShipment.Oid,
                                    PickerOid = AltelorApplication.LoggedUser.Oid
                                }
                            });
                        }

                        await ViewModel.ExecuteStartPickingCommand();
                        // An empty property name tells bindings that every property may have
                        // changed.
                        ViewModel.OnPropertyChanged(string.Empty);
                    }
                    else
                    {
                        UserDialogs.Instance.Alert($"Sale shipment '{saleShipment.TransactionNumber}' has already been picked by '{picker.UserName}'");
                    }
                }
                else if (saleShipment.PickingStatus == PickingStatus.Picking)
                {
                    // While picking, the locally loaded Picker from UpdateBindings is checked
                    // instead of asking the server.
                    var picker = saleShipment.Picker;

                    if (picker == null || picker.Oid == AltelorApplication.LoggedUser.Oid)
                    {
                        // Takes the first line, in loaded order, that has no picked quantity; when
                        // all are picked or Lines is null, nothing is opened.
                        var pickingObject = saleShipment.Lines?.ToList()
                                                        .Find(l => !l.EachQuantityPicked.HasValue);

                        if (pickingObject != null)
                        {
                            SaleShipmentPickingLineDetailViewModel model = new SaleShipmentPickingLineDetailViewModel();
                            model.SelectedObject = pickingObject;

                            SaleShipmentPickingLineDetailView saleShipmentPickingLineDetails = new SaleShipmentPickingLineDetailView();
                            await saleShipmentPickingLineDetails.UpdateBindings(model);

                            await Navigation.PushAsync(saleShipmentPickingLineDetails);
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Alert($"Sale shipment '{saleShipment.TransactionNumber}' has already been picked by '{picker.UserName}'");
                    }
                }
            }
            catch (HttpRequestException)
            {
                // Connection failures get a network message; all other errors go to the general
                // error display.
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

        /// <summary>
        /// Can be called repeatedly to refresh the view, for example after EndPicking when the view
        /// is not popped.
        /// </summary>
        public async Task UpdateBindings(SaleShipmentPickingDetailViewModel saleShipmentViewModel)
        {
            var saleShipment = saleShipmentViewModel.SelectedSaleShipment;
            if (saleShipment != null)
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();
                // Null foreign keys are looked up as -1.
                saleShipment.Picker = await DatabaseHelper.GetObjectByKey<User>(dbConnection, saleShipment.PickerOid ?? -1);
                saleShipment.EnteredBy = await DatabaseHelper.GetObjectByKey<User>(dbConnection, saleShipment.EnteredByOid ?? -1);
                saleShipment.Customer = await CardHelper.GetCardByServerOidAsync(saleShipment.CustomerOid ?? -1);
                saleShipment.Lines = await SaleShipmentHelper.GetSaleShipmentLinesAsync(saleShipment);

                //Check if the picking has been completed already
                if (saleShipment.PickingStatus == PickingStatus.Picking)
                {
                    // True when every line has a picked quantity, so the shipment is saved locally
                    // as Picked. All returns true for an empty list, so a Picking shipment with
                    // no lines also becomes Picked.
                    var unFinishedLine = saleShipment.Lines.All(l => l.EachQuantityPicked.HasValue);
                    if (unFinishedLine == true)
                    {
                        saleShipment.PickingStatus = PickingStatus.Picked;

                        await SaleShipmentHelper.InsertOrReplaceAsync(saleShipment);
                    }
                }

                // An empty line list sums to 0, formatted as currency in the current culture.
                LblValueIncTaxShipped.Text = saleShipment.Lines.Sum(l => l.ValueIncTaxShipped).ToString("C");

                saleShipmentViewModel.SaleShipmentLines = new ObservableCollection<SaleShipmentLine>(saleShipment.Lines);
                List<SaleShipmentLineDisplay> saleShipmentLinesDisplay = new List<SaleShipmentLineDisplay>();
                bool sortByLocation = await SystemReferenceHelper.GetBooleanAsync("SORT-SHIPMENT-PICKING-BY-LOCATION");

                // Line number order is the default. The location sort starts from the loaded
                // collection, so lines with equal or null codes keep their loaded order, and null
                // codes sort first.
                var lines = saleShipmentViewModel.SaleShipmentLines.OrderBy(i => i.LineNumber).ToList();
                if(sortByLocation)
                {
                    lines = saleShipmentViewModel.SaleShipmentLines.OrderBy(i => i.Location?.Code).ToList();
                }

                foreach (var saleShipmentLine in lines)
                {
                    SaleShipmentLineDisplay inventoryLineDisplay = new SaleShipmentLineDisplay()
                    {
                        SaleShipmentLine = saleShipmentLine,
                        ProductIDWithName = $"{saleShipmentLine.Product?.ProductID} ({saleShipmentLine.ProductName})",
                        QuantityWithPrice = $"{saleShipmentLine.EachQuantityPicked.GetValueOrDefault()} of {saleShipmentLine.UnitQuantityShipped} {saleShipmentLine.ProductUnit?.Code} picked from location {saleShipmentLine.Location?.Code}"
                    };

                    saleShipmentLinesDisplay.Add(inventoryLineDisplay);
                }

                ListSaleShipmentPickingLine.ItemsSource = saleShipmentLinesDisplay;

                NoLineData.IsVisible = !saleShipmentViewModel.SaleShipmentLines.Any();
                LinesLabel.Text = $"Lines ({saleShipmentViewModel.SaleShipmentLines.Count})";
                // Gives the list an explicit height from its items, since it sits inside this
                // ScrollView.
                ListSaleShipmentPickingLine.HeightRequest = ViewHelper.GetHeight<SaleShipmentLineDisplay>(ListSaleShipmentPickingLine);
            }
            // Hides all details when no shipment is selected.
            StkMainDetails.IsVisible = saleShipment != null;

            // The context is only assigned on the first call; later calls keep the existing one
            // and refresh through it.
            if (BindingContext == null)
            {
                BindingContext = saleShipmentViewModel;
            }

            ViewModel.OnPropertyChanged(string.Empty);
            PopulateToolbarItems(Owner);
        }

        /// <summary>
        /// IDetailView entry point that forwards to the typed overload.
        /// </summary>
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            await UpdateBindings(viewModel as SaleShipmentPickingDetailViewModel);
        }

        /// <summary>
        /// Tapping the customer name runs the view model's related-card command.
        /// </summary>
        private async void CustomerLabel_Tapped(object sender, EventArgs e)
        {
            try
            {
                await ViewModel.ExecuteShowRelatedCardCommand();
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }
    }
}
