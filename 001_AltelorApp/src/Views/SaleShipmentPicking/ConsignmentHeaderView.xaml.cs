/*
 * Lists the consignments of a sale shipment, lets the user add consignments of a chosen type,
 * saves a consignment note, and ends the shipment's picking. UpdateBindings must run first: it
 * builds one ConsignmentDetailView row per stored consignment and sets BindingContext, which every
 * handler reads back through ViewModel. New consignments are inserted into the local SQLite store
 * and appended as rows. Ending picking checks each consignment's item and dimensions, offers
 * carrier delivery options, builds a '~'-separated payload for SaleShipmentHelper.EndPicking, and
 * then navigates away or refreshes the list.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.General;
using Altelor.Core.Portable;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.SaleShipmentPicking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsignmentHeaderView : ScrollView
    {
        /// <summary>
        /// Consignment type choices for the action sheet. It starts empty so the first add click
        /// loads it, and later clicks reuse the loaded list.
        /// </summary>
        List<string> ItemOptions = new List<string>();

        /// <summary>
        /// Page used to show alerts and action sheets and to navigate. It is also handed to every
        /// ConsignmentDetailView row.
        /// </summary>
        public Page Page { get; set; }

        /// <summary>
        /// Null until UpdateBindings sets a ConsignmentHeaderViewModel as BindingContext, so each
        /// handler checks it before use.
        /// </summary>
        private ConsignmentHeaderViewModel ViewModel => BindingContext as ConsignmentHeaderViewModel;

        /// <summary>
        /// Its enum name becomes the first segment of the payload sent when picking ends.
        /// </summary>
        EndSaleShipmentPickingOption SaleShipmentEndOption { get; set; }

        /// <summary>
        /// The page and end option are fixed here. The view stays hidden (StackLayout) until
        /// UpdateBindings runs.
        /// </summary>
        public ConsignmentHeaderView(Page page, EndSaleShipmentPickingOption option)
        {
            InitializeComponent();
            Page = page;
            SaleShipmentEndOption = option;
        }

        /// <summary>
        /// Forwards through an 'as' cast, so a view model of another type reaches the typed
        /// overload as null.
        /// </summary>
        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            await UpdateBindings(viewModel as ConsignmentHeaderViewModel);
        }

        /// <summary>
        /// Rebuilds all rows from storage, so calling it again after ending picking shows the
        /// current state.
        /// </summary>
        public async Task UpdateBindings(ConsignmentHeaderViewModel consignmentHeaderViewModel)
        {
            var saleShipment = consignmentHeaderViewModel.SaleShipment;
            if (saleShipment != null)
            {
                var consignments = await ConsignmentHelper.GetConsignmentsAsync(saleShipment);
                // Clears old rows first so that repeated calls do not duplicate consignments.
                ConsignmentListView.Children.Clear();
                foreach (var consignment in consignments)
                {
                    var view = new ConsignmentDetailView(Page, this);
                    var viewModel = new ConsignmentDetailViewModel { SelectedObject = consignment };
                    view.UpdateBindings(viewModel);
                    ConsignmentListView.Children.Add(view);
                }

                // Adding consignments and ending picking are only offered while the shipment is
                // fully picked (Picked).
                SubmitButton.IsVisible = saleShipment.PickingStatus == PickingStatus.Picked;
                AddConsignmentsButton.IsVisible = SubmitButton.IsVisible;
                // The instructions note is shown only when at least one consignment exists; a null
                // or empty list hides it.
                InstructionsEntry.IsVisible = InstructionsEntryLabel.IsVisible = !(consignments == null || consignments.Count == 0);
            }

            BindingContext = consignmentHeaderViewModel;
            // An empty property name tells bindings that every property changed, so all bound
            // controls refresh at once.
            consignmentHeaderViewModel.OnPropertyChanged(string.Empty);
            StackLayout.IsVisible = true;
        }
        private async void AddConsignmentButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                var consignmentHeaderViewModel = this.ViewModel;
                if (consignmentHeaderViewModel != null)
                {
                    var saleShipment = consignmentHeaderViewModel.SaleShipment;
                    if (saleShipment != null)
                    {
                        // Loads the choices only once per view. Later changes to the reference
                        // value are not seen until a new view is built.
                        if (ItemOptions == null || ItemOptions.Count == 0)
                        {
                            var ifsItems = await SystemReferenceHelper.GetStringAsync("IFS-ITEMS-MOBILE-POS");
                            // Falls back to a single "Carton" choice when the reference string is
                            // null or empty.
                            ItemOptions = new List<string> {
                                "Carton"
                            };
                            if (!string.IsNullOrEmpty(ifsItems))
                            {
                                // Split always gives at least one element for a non-empty string,
                                // so any non-empty reference value replaces the default. For
                                // example "Carton;Pallet" gives two choices.
                                var itemsArray = ifsItems.Split(';');
                                if (itemsArray != null && itemsArray.Length > 0)
                                {
                                    ItemOptions.Clear();
                                    foreach (string str in itemsArray)
                                    {
                                        ItemOptions.Add(str);
                                    }
                                }
                            }
                        }

                        // Cancel returns "Cancel"; it and a null or empty result skip the insert.
                        var typeName = await Page.DisplayActionSheet("Pick a consignment type", "Cancel", null, ItemOptions.ToArray());
                        if (!string.IsNullOrEmpty(typeName) && typeName != "Cancel")
                        {
                            var asyncConnection = DatabaseHelper.GetAsyncConnection();
                            // The new record carries both the shipment Oid and the shipment
                            // object. It becomes the row's SelectedObject after the insert.
                            var consignment = new ConsignmentDetail
                            {
                                SaleShipmentOid = saleShipment.Oid,
                                TypeName = typeName,
                                SaleShipment = saleShipment
                            };

                            await asyncConnection.InsertAsync(consignment);

                            var viewModel = new ConsignmentDetailViewModel { SelectedObject = consignment };
                            var view = new ConsignmentDetailView(Page, this);
                            view.UpdateBindings(viewModel);
                            ConsignmentListView.Children.Add(view);
                            // Scrolls so the newly appended row is visible at the bottom.
                            await this?.ScrollToAsync(view, ScrollToPosition.End, true);

                            // Once a consignment exists, the note must be editable, which matches
                            // the rule used in UpdateBindings.
                            InstructionsEntry.IsVisible = InstructionsEntryLabel.IsVisible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Applies the same visibility rule as UpdateBindings from the stored consignments, for
        /// callers that change the list outside this view.
        /// </summary>
        public async Task InstructionVisibility()
        {
            var saleShipment = this.ViewModel.SaleShipment;
            if (saleShipment != null)
            {
                var consignments = await ConsignmentHelper.GetConsignmentsAsync(saleShipment);
                InstructionsEntry.IsVisible = InstructionsEntryLabel.IsVisible = !(consignments == null || consignments.Count == 0);
            }
        }

        /// <summary>
        /// Saves the note to the shipment when the entry loses focus. The note is later copied into
        /// the carrier details when picking ends.
        /// </summary>
        private async void InstructionsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.SaleShipment != null)
                {
                    var saleShipment = ViewModel.SaleShipment;
                    var asyncConnection = DatabaseHelper.GetAsyncConnection();
                    if (sender is Entry entry)
                        saleShipment.ConsignmentNote = entry.Text;

                    // The update runs even when the sender is not an Entry, so the shipment is
                    // rewritten with its current values.
                    await asyncConnection.UpdateAsync(saleShipment);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Validates, picks a carrier or asks for an item count, confirms, and then ends picking.
        /// Any "No" or cancel along the way clears process and stops the flow.
        /// </summary>
        private async void SubmitContinueButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                var saleShipment = ViewModel?.SaleShipment;
                if (saleShipment != null)
                {
                    bool process = true;

                    var consignments = await ConsignmentHelper.GetConsignmentsAsync(saleShipment);
                    // Every consignment and every field is checked without stopping early. A
                    // consignment with all five values zero raises five separate alerts before the
                    // flow stops.
                    foreach (var consignment in consignments)
                    {
                        if (consignment.Item == 0)
                        {
                            await Page.DisplayAlert("Warning", $"Item for consignment " + consignment.TypeName + " must be set", "OK");
                            process = false;
                        }

                        if (consignment.Weight == 0)
                        {
                            await Page.DisplayAlert("Warning", $"Weight for consignment " + consignment.TypeName + " must be set", "OK");
                            process = false;
                        }

                        if (consignment.Width == 0)
                        {
                            await Page.DisplayAlert("Warning", $"Width for consignment " + consignment.TypeName + " must be set", "OK");
                            process = false;
                        }

                        if (consignment.Height == 0)
                        {
                            await Page.DisplayAlert("Warning", $"Height for consignment " + consignment.TypeName + " must be set", "OK");
                            process = false;
                        }

                        if (consignment.Length == 0)
                        {
                            await Page.DisplayAlert("Warning", $"Length for consignment " + consignment.TypeName + " must be set", "OK");
                            process = false;
                        }
                    }

                    if (process)
                    {
                        // The payload starts as the option name, for example the enum name alone
                        // when no carrier is chosen.
                        var data = SaleShipmentEndOption.ToString();
                        var carrierJSON = string.Empty;
                        // With no consignments, the carrier step is skipped and the flow goes
                        // straight to the item count prompt.
                        if (consignments != null && consignments.Count > 0)
                        {
                            var response = await ConsignmentHelper.GetDeliveryOptionsAsync(consignments, saleShipment.Oid);
                            if (response != null)
                            {
                                var optionList = new List<string>();
                                // The recommended option is listed first only when no other option
                                // matches it on all six fields, so it is never shown twice.
                                if (response.Recommended != null &&
                                    response.OtherOptions?.Where(i => 
                                            i.carriername == response.Recommended.carriername && 
                                            i.accno == response.Recommended.accno &&
                                            i.service == response.Recommended.service &&
                                            i.primarypricing == response.Recommended.primarypricing &&
                                            i.optionid == response.Recommended.optionid && 
                                            i.carrzone == response.Recommended.carrzone
                                        )
                                        .FirstOrDefault() == null)
                                {
                                    // Label format is carrier, then "-service" if present, then "
                                    // $" and the total price. For example, carrier Road-X, service
                                    // Express, and pricing 10 + 2.5 give "Road-X-Express $12.50".
                                    optionList.Insert(0, $"{response.Recommended.carriername}" + $"{(!string.IsNullOrEmpty(response.Recommended.service) ? "-" + response.Recommended.service : string.Empty) }" + $" ${response.Recommended.primarypricing + response.Recommended.secondarypricing:0.00}");
                                }

                                if (response.OtherOptions != null && response.OtherOptions.Count > 0)
                                {
                                    foreach (var result in response.OtherOptions)
                                    {
                                        optionList.Add($"{result.carriername}" + $"{(!string.IsNullOrEmpty(result.service) ? "-" + result.service : string.Empty) }" + $" ${result.primarypricing + result.secondarypricing:0.00}");
                                    }
                                }

                                if (optionList != null && optionList.Count > 0)
                                {
                                    var selectedOption = await Page.DisplayActionSheet("Select a Carrier", "Cancel", null, optionList.ToArray());
                                    // Compares case-insensitively against the cancel text, so the
                                    // cancel button never counts as a choice.
                                    if (!string.IsNullOrEmpty(selectedOption) && selectedOption.ToUpper() != "CANCEL")
                                    {
                                        decimal priceSelected;
                                        // Splitting on '$' assumes the carrier and service names
                                        // contain no '$'. The service follows the last '-', so a
                                        // carrier's own hyphens stay in its name.
                                        var checkOption = selectedOption.Split('$');
                                        var carrierSelected = string.Empty;
                                        var serviceSelected = string.Empty;
                                        // The parse result is ignored; on failure priceSelected
                                        // stays 0 and the detail match below then fails.
                                        decimal.TryParse(checkOption[1], out priceSelected);
                                        if (checkOption[0].Contains("-"))
                                        {
                                            var carrierService = checkOption[0].Split('-');
                                            carrierSelected = string.Join("-", carrierService, 0, carrierService.Length - 1).Trim().TrimEnd().TrimStart();
                                            serviceSelected = carrierService[carrierService.Length - 1].Trim().TrimEnd().TrimStart();
                                        }
                                        else
                                        {
                                            carrierSelected = checkOption[0].Trim().TrimEnd().TrimStart();
                                        }

                                        var carrier = new CarrierDetail();
                                        // Matches by carrier, service (null as empty) and total
                                        // price.
                                        var detail = response.OtherOptions?.Where(i => i.carriername == carrierSelected && (i.service ?? string.Empty) == serviceSelected && (i.primarypricing + i.secondarypricing) == priceSelected).FirstOrDefault();
                                        // When no other option matches, as happens when the
                                        // recommended entry itself was picked, the recommended
                                        // option fills the carrier.
                                        if (detail != null && detail.carriername == carrierSelected)
                                        {
                                            carrier.Name = detail.carriername;
                                            carrier.Service = detail.service;
                                            carrier.Account = detail.accno;
                                            carrier.Price = detail.primarypricing + detail.secondarypricing;
                                        }
                                        else
                                        {
                                            carrier.Name = response.Recommended.carriername;
                                            carrier.Service = response.Recommended.service;
                                            carrier.Account = response.Recommended.accno;
                                            carrier.Price = response.Recommended.primarypricing + response.Recommended.secondarypricing;
                                        }
                                        carrier.Note = saleShipment.ConsignmentNote;

                                        // A non-empty carrierJSON marks that a carrier was chosen.
                                        // Later steps use it to skip the item count prompt and to
                                        // append both JSON segments.
                                        carrierJSON = JsonConvert.SerializeObject(carrier);
                                    }
                                    else
                                    {
                                        // Continuing without a carrier leaves carrierJSON empty,
                                        // so the user is then asked for the item count instead.
                                        var answer = await Page.DisplayAlert("Warning", $"Carrier is not selected, do your wish to keep continue End Picking?", "Yes", "No");
                                        if (!answer)
                                        {
                                            process = false;
                                        }
                                    }
                                }
                                else
                                {
                                    var answer = await Page.DisplayAlert("Warning", $"Consignment Options are not available, do your wish to keep continue End Picking?", "Yes", "No");
                                    if (!answer)
                                    {
                                        process = false;
                                    }
                                }
                            }

                            else
                            {
                                // A null delivery response gets the same choice as an empty option
                                // list.
                                var answer = await Page.DisplayAlert("Warning", $"Consignment Options are not available, do your wish to keep continue End Picking?", "Yes", "No");
                                if (!answer)
                                {
                                    process = false;
                                }
                            }
                        }

                        // The item count is asked only when no carrier was chosen.
                        if (process && string.IsNullOrEmpty(carrierJSON))
                        {
                            // Reset first so that a non-numeric entry leaves zero. TryParse also
                            // yields 0 on failure.
                            saleShipment.ConsignmentItems = 0;

                            var config = new PromptConfig
                            {
                                Title = "Consignment Items",
                                InputType = InputType.NumericPassword,
                                Message = "Number of consignment items"
                            };

                            // Cancelling the prompt stops ending picking entirely.
                            var result = await UserDialogs.Instance.PromptAsync(config);
                            if (result.Ok)
                            {
                                int.TryParse(result.Text, out var consignemtItem);
                                saleShipment.ConsignmentItems = consignemtItem;
                            }
                            else
                            {
                                process = false;
                            }
                        }

                        if (process && await Page.DisplayAlert("Warning", "You are going to End Sale Shipment Picking, are your sure you want to continue?", "Yes", "No"))
                        {
                            // The payload becomes "option~carrierJSON~consignmentsJSON". The
                            // consignments segment is added only with a carrier and at least one
                            // consignment, so without a carrier it is just the option name.
                            data += !string.IsNullOrEmpty(carrierJSON) ? "~" + carrierJSON : string.Empty;
                            data += (!string.IsNullOrEmpty(carrierJSON) && consignments != null && consignments.Count > 0) ? "~" + JsonConvert.SerializeObject(consignments) : string.Empty;

                            await SaleShipmentHelper.EndPicking(saleShipment, data);
                            // Outside the master layout, the user returns to the root page. Inside
                            // it, the left list is refreshed, reselected and this view is rebound
                            // so it shows the ended state.
                            if (!ViewHelper.IsMasterPage(Page))
                            {
                                await Page.Navigation.PopToRootAsync();
                            }
                            else
                            {
                                var view = AltelorApplication.MasterPage.GetLeftNavigator();
                                if (view?.Content is SaleShipmentPickingListView)
                                {
                                    var listView = (SaleShipmentPickingListView)view.Content;
                                    if (listView != null)
                                    {
                                        await listView.SearchList(string.Empty);
                                        listView.RaiseSelectedItemChangedEvent();
                                        // Rebinding reloads the consignments and hides the buttons
                                        // once the shipment's PickingStatus is no longer Picked.
                                        await UpdateBindings(ViewModel);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }
    }
}
