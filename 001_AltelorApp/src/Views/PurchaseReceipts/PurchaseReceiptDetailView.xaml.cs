/*
 * Shows one purchase receipt's header and line list, and drives put-away from two buttons that
 * share one grid cell. UpdateBindings loads the picker user and lines from the local SQLite
 * database, builds display rows, sets the binding context and then picks which button is visible
 * from the put-away status. Start asks the service who holds the receipt and claims it when free,
 * or, once picked, opens the first line without a location. Ending put-away, from either button,
 * goes through PurchaseReceiptHelper and then either pops navigation or, inside the master layout,
 * refreshes the left list and rebinds this view.
 */
using System;
using System.Linq;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.PurchaseReceipts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchaseReceiptDetailView : ScrollView, IDetailView
    {
        public PurchaseReceiptDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hosting page, used for dialogs, navigation and the master-page check; it must be set
        /// before the buttons are tapped, since both handlers use it.
        /// </summary>
        public Page Owner { get; set; }
        public string Title
        {
            get { return "Purchase Receipt"; }
        }

        public View View
        {
            get { return this; }
        }

        BaseViewModel IDetailView.ViewModel
        {
            get { return ViewModel; }
        }

        /// <summary>
        /// The as-cast yields null until UpdateBindings has assigned a
        /// PurchaseReceiptDetailViewModel, so the handlers rely on UpdateBindings having run first.
        /// </summary>
        private PurchaseReceiptDetailViewModel ViewModel
        {
            get { return this.BindingContext as PurchaseReceiptDetailViewModel; }
        }

        /// <summary>
        /// The button stays disabled while the end request runs, so repeated taps cannot send it
        /// twice; the finally block re-enables it even when the request fails.
        /// </summary>
        public async void EndPutAwayButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.EndPutAwayButton.IsEnabled = false;
                var purchaseReceipt = this.ViewModel.SelectedPurchaseReceipt;

                await PurchaseReceiptHelper.EndPutAwayAsync(purchaseReceipt);

                // Outside the master layout the detail sits on a navigation stack and popping to
                // root leaves it; inside the master layout the page stays, so the left list and
                // this view are refreshed instead.
                if (!ViewHelper.IsMasterPage(Owner))
                {
                    await Owner.Navigation.PopToRootAsync();
                }
                else
                {
                    var leftNavPage = AltelorApplication.MasterPage.GetLeftNavigator();
                    if (leftNavPage?.Content is PurchaseReceiptListView)
                    {
                        PurchaseReceiptListView purchaseReceiptListView = (PurchaseReceiptListView)leftNavPage.Content;
                        if (purchaseReceiptListView != null)
                        {
                            // An empty search reloads the whole list, so the receipt's changed
                            // status shows there as well.
                            await purchaseReceiptListView.SearchList(string.Empty, null);
                            purchaseReceiptListView.RaiseSelectedItemChangedEvent();
                            await UpdateBindings(this.ViewModel);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AltelorMaster.ShowErrorMessage(exception);
            }
            finally
            {
                this.EndPutAwayButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Rows are the PurchaseReceiptLineDisplay wrappers built in UpdateBindings; a tapped item
        /// of any other type is ignored.
        /// </summary>
        public async void OnPurchaseReceiptLineItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                var sentObject = args.Item as PurchaseReceiptLineDisplay;
                if (sentObject != null)
                {
                    await DisplayLineDetailView(sentObject.PurchaseReceiptLine);
                }
            }
            catch (Exception e)
            {
                AltelorMaster.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Both buttons occupy grid row 7, so this keeps at most one visible: Ready shows Start
        /// only, Picked shows End only, and with no selected receipt visibility is left unchanged.
        /// </summary>
        public void PopulateToolbarItems(Page page)
        {
            var toolBarItems = page.ToolbarItems;

            if (this.ViewModel?.SelectedPurchaseReceipt != null)
            {
                this.StartPutAwayButton.IsVisible = this.ViewModel.SelectedPurchaseReceipt.PutAwayStatus == PutAwayStatus.Ready;
                this.EndPutAwayButton.IsVisible = this.ViewModel.SelectedPurchaseReceipt.PutAwayStatus == PutAwayStatus.Picked;
            }
        }

        /// <summary>
        /// Ready receipts are claimed and started; Picked receipts step to the next line lacking
        /// a location, or offer to end when none remains.
        /// </summary>
        public async void StartPutAwayButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.StartPutAwayButton.IsEnabled = false;
                var purchaseReceipt = this.ViewModel.SelectedPurchaseReceipt;

                if (purchaseReceipt.PutAwayStatus == PutAwayStatus.Ready)
                {
                    AppGetPurchaseReceiptPickerResponse response = await AppServiceHelper.SendAsync<AppGetPurchaseReceiptPicker, AppGetPurchaseReceiptPickerResponse>(
                        new AppGetPurchaseReceiptPicker()
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            PurchaseReceipt = new PurchaseReceipt()
                            {
                                Oid = purchaseReceipt.Oid,
                            }
                        }
                    );
                    User picker = response.Picker;
                    // The flow continues when nobody holds the receipt or the logged user already
                    // does; any other holder gets an alert naming them and nothing is changed.
                    if (picker == null || picker.Oid == AltelorApplication.LoggedUser.Oid)
                    {
                        bool pickingConfirmed = await this.Owner.DisplayAlert("Altelor", "Do you want to start stock put away process?", "Yes", "No");
                        if (pickingConfirmed)
                        {
                            if (picker == null)
                            {
                                // The claim is sent only when no picker exists, so a user resuming
                                // their own receipt does not resend it; only Oid and PickerOid are
                                // filled in the request.
                                await AppServiceHelper.SendAsync<AppSetPurchaseReceiptPicker, bool>(
                                    new AppSetPurchaseReceiptPicker()
                                    {
                                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                                        PurchaseReceipt = new PurchaseReceipt()
                                        {
                                            Oid = purchaseReceipt.Oid,
                                            PickerOid = AltelorApplication.LoggedUser.Oid,
                                        }
                                    }
                                );
                            }
                            await this.ViewModel.ExecuteStartPickingCommand();
                            // An empty property name signals that every property changed, so all
                            // bindings, including the put-away status label, re-read their values.
                            this.ViewModel.OnPropertyChanged(string.Empty);
                        }
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Alert(
                            $"Purchase receipt '{purchaseReceipt.TransactionNumber}' has already been picked by '{picker.UserName}'"
                        );
                    }
                }
                else if (purchaseReceipt.PutAwayStatus == PutAwayStatus.Picked)
                {
                    // Find returns the first line, in list order, whose PutAwayLocationOid is
                    // null: with lines A (location 5), B (none), C (none), B is opened; a null
                    // Lines gives null and leads to the end prompt.
                    PurchaseReceiptLine line = purchaseReceipt.Lines?.ToList().Find(l => !l.PutAwayLocationOid.HasValue);

                    if (line != null)
                    {
                        var viewModel = new PurchaseReceiptLineDetailViewModel { SelectedObject = line };
                        var view = new PurchaseReceiptLineDetailView();

                        await view.UpdateBindings(viewModel);

                        await Navigation.PushAsync(view);
                    }
                    else
                    {
                        bool confirmed = await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync(
                            "All lines have already been put away. Would you like to end stock put away now?",
                            "End Put Away?",
                            "Yes",
                            "No"
                        );

                        if (confirmed)
                        {
                            await PurchaseReceiptHelper.EndPutAwayAsync(purchaseReceipt);
                            // After ending, a stacked page pops back one level, while inside the
                            // master layout the view rebinds in place to show the new status.
                            if (!ViewHelper.IsMasterPage(Owner))
                            {
                                await Navigation.PopAsync();
                            }
                            else
                            {
                                await UpdateBindings(this.ViewModel);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                AltelorMaster.ShowErrorMessage(exception);
            }
            finally
            {
                this.StartPutAwayButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Order matters: picker and lines are loaded before the binding context is set, and
        /// PopulateToolbarItems runs last because it reads ViewModel from BindingContext.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateBindings(PurchaseReceiptDetailViewModel purchaseReceiptViewModel)
        {
            PurchaseReceipt purchaseReceipt = purchaseReceiptViewModel.SelectedPurchaseReceipt;

            if (purchaseReceipt != null)
            {
                SQLiteAsyncConnection connection = DatabaseHelper.GetAsyncConnection();

                // A missing PickerOid is looked up as key -1 instead of being passed as null.
                purchaseReceipt.Picker = await DatabaseHelper.GetObjectByKey<User>(connection, purchaseReceipt.PickerOid.GetValueOrDefault(-1));
                purchaseReceipt.Lines = await PurchaseReceiptHelper.GetPurchaseReceiptLinesAsync(purchaseReceipt);
                // Lines are reloaded and the collection rebuilt on every call, so earlier rows
                // never carry over.
                purchaseReceiptViewModel.PurchaseReceiptLines = new System.Collections.ObjectModel.ObservableCollection<PurchaseReceiptLine>(purchaseReceipt.Lines);
                
                var lineDisplays = new System.Collections.Generic.List<PurchaseReceiptLineDisplay>();
                foreach (PurchaseReceiptLine line in purchaseReceiptViewModel.PurchaseReceiptLines)
                {
                    PurchaseReceiptLineDisplay purchaseReceiptLineDisplay = new PurchaseReceiptLineDisplay()
                    {
                        PurchaseReceiptLine = line,
                    };
                    
                    // Product "P100" named "Bolt" gives "P100 (Bolt)"; a line with no Product
                    // gives " (Bolt)".
                    purchaseReceiptLineDisplay.ProductIDWithName = string.Format("{0} ({1})",
                        line.Product != null ? line.Product.ProductID : string.Empty,
                        line.ProductName
                    );

                    // Quantity 12, unit "BOX" and location "A-01" give "12 BOX put away to
                    // location A-01"; a line without a location ends with an empty code.
                    purchaseReceiptLineDisplay.QuantityWithPrice = string.Format("{0} {1} put away to location {2}",
                        line.UnitQuantityReceived,
                        line.ProductUnit != null ? line.ProductUnit.Code : string.Empty,
                        line.Location != null ? line.Location.Code : string.Empty
                    );

                    lineDisplays.Add(purchaseReceiptLineDisplay);
                }
                
                this.ListPurchaseReceiptLine.ItemsSource = lineDisplays;
                // The height is requested after ItemsSource is replaced, so the helper measures
                // against the new rows.
                this.ListPurchaseReceiptLine.HeightRequest = ViewHelper.GetHeight<PurchaseReceiptLineDisplay>(this.ListPurchaseReceiptLine);

                // The "No data" label appears only when the receipt has zero lines.
                this.NoLineData.IsVisible = !purchaseReceiptViewModel.PurchaseReceiptLines.Any();
            }

            // A null receipt skips loading and hides the whole detail stack, but the view model is
            // still bound.
            this.StkMainDetails.IsVisible = purchaseReceipt != null;
            this.BindingContext = purchaseReceiptViewModel;
            this.ViewModel.OnPropertyChanged(string.Empty);
            this.PopulateToolbarItems(this.Owner);
        }

        /// <summary>
        /// IDetailView entry point; callers must pass a PurchaseReceiptDetailViewModel, because the
        /// cast result is read without a null check.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateBindings(BaseViewModel viewModel)
        {
            await this.UpdateBindings(viewModel as PurchaseReceiptDetailViewModel);
        }

        private async System.Threading.Tasks.Task DisplayLineDetailView(PurchaseReceiptLine purchaseReceiptLine)
        {
            var purchaseReceiptLineDetailViewModel = new PurchaseReceiptLineDetailViewModel();
            var purchaseReceiptLineDetails = new PurchaseReceiptLineDetailView();

            // The line is linked to the receipt currently shown before binding, so the line detail
            // view model receives it with its parent attached.
            purchaseReceiptLine.PurchaseReceipt = this.ViewModel.SelectedPurchaseReceipt;
            purchaseReceiptLineDetailViewModel.SelectedObject = purchaseReceiptLine;

            await purchaseReceiptLineDetails.UpdateBindings(purchaseReceiptLineDetailViewModel);

            await this.Navigation.PushAsync(purchaseReceiptLineDetails);
        }
    }
}
