/*
 * Shows one service call and lets the technician work on it. Saved data flows in this order:
 * UpdateBindings reads the call and its related records from SQLite, creates default labour/travel
 * activities and meter counts the first time, then rebuilds the child activity and meter views.
 * The scan, signature, sign-off and button handlers each write to the database and then refresh
 * either the whole view or a single child view. Finalising runs a chain of checks, each guarded by
 * a process flag, marks the call Posted and queues it for syncing. UpdateBindings must run
 * before activities can be added, because it loads the cached parts/notes flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ServiceCalls
{
    public partial class ServiceCallEditView : ScrollView, IDetailView, ICapturedSignatureHandler, IBarCodeHandler
    {
        /// <summary>
        /// Cached system setting that is passed to every activity view. It stays null until the
        /// first UpdateBindings with a service call loads it. After that it is never reloaded, and
        /// the add-activity handler reads its Value on that assumption.
        /// </summary>
        private bool? allowPartsNotesToAllActivities;

        public ServiceCallEditView()
        {
            InitializeComponent();
        }


        public Page Owner { get; set; }

        public string Title => "Service Call";

        public View View => this;

        BaseViewModel IDetailView.ViewModel => ViewModel;

        /// <summary>
        /// This is null when the binding context is not a ServiceCallEditViewModel, so most
        /// handlers check for null before using it.
        /// </summary>
        private ServiceCallEditViewModel ViewModel => BindingContext as ServiceCallEditViewModel;

        public async Task HandleCapturedSignature(Stream stream)
        {
            try
            {
                // Hiding first replaces any loading indicator that is already showing, so only the
                // saving message appears.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Saving signature...", AltelorApplication.DefaultMaskType);

                if (ViewModel?.ServiceCall != null)
                {
                    // The signature bytes are saved at once, so the call record already holds them
                    // before the signed-by name is entered.
                    ViewModel.ServiceCall.Signature = StreamHelper.ReadFully(stream);
                    await DatabaseHelper.GetAsyncConnection().UpdateAsync(ViewModel.ServiceCall);
                    // This rebuilds the whole view, including the signature image, which now comes
                    // from the saved bytes.
                    await UpdateBindings(ViewModel);

                    // After signing, the technician is taken straight to the signed-by name, which
                    // finalising requires whenever a signature exists.
                    SignedByEntry.Focus();
                    await this.ScrollToAsync(SignedByGrid, ScrollToPosition.Start, false);
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        public async Task HandleScannedBarcode(BarcodeScanningValueBag valueBag)
        {
            try
            {
                var serviceCall = ViewModel.ServiceCall;

                Product product = null;
                // A known barcode gives a product and the quantity tied to that code. An unknown
                // one leaves p null, so quantity falls back to 1.
                var (p, qty) = await ProductHelper.GetAlternateIdUnitQuantity(valueBag.Barcode);
                decimal quantity = 1;
                var process = false;
                if (p != null)
                {
                    product = p;
                    quantity = qty;
                    process = true;
                }
                else
                {
                    // An unknown code is added only if the technician confirms. It is then added
                    // as a part with no product, using the raw barcode.
                    if (await Owner.DisplayAlert("Warning", $"Unknown bar code '{valueBag.Barcode}'. Do you want to add this as a part?", "YES", "NO"))
                    {
                        valueBag.Handled = true;
                        process = true;
                    }
                }

                if (process)
                {
                    var dbConnection = DatabaseHelper.GetAsyncConnection();

                    // Scanned parts always go to a labour activity; if no LBR type exists, the
                    // scan does nothing further.
                    var type = await dbConnection.Table<SystemReference>().Where(l => l.SystemTypeName == "SERVICE-ORDER-ACTIVITY-TYPE" && l.Code == "LBR").FirstOrDefaultAsync();

                    if (type != null)
                    {
                        var activities = await ServiceCallActivityHelper.GetServiceCallActivitiesAsync(serviceCall);
                        // The labour activity with the latest Date receives the part. For example,
                        // with labour activities dated 09:00 and 13:00, the part goes to the 13:00
                        // one.
                        var activity = activities.Where(a => a.TypeOid == type.Oid).OrderByDescending(a => a.Date).FirstOrDefault();

                        if (activity != null)
                        {
                            // The part is added through that activity's on-screen editor, so
                            // nothing is saved when the editor is not currently shown.
                            var view = ServiceOrderActivityListView.Children.OfType<ServiceCallActivityEditView>().FirstOrDefault(l => l.ViewModel?.ServiceCallActivity != null && l.ViewModel.ServiceCallActivity.Oid == activity.Oid);

                            if (view != null)
                            {
                                if (product == null)
                                {
                                    await view.AddServiceOrderActivityPart(null, valueBag.Barcode, quantity);
                                }
                                else
                                {
                                    var parts = await ServiceCallActivityPartHelper.GetServiceCallActivityPartsAsync(activity);
                                    // A product that is already on the activity increases that
                                    // part's quantity instead of adding a second line.
                                    var part = parts.Find(l => l.ProductOid == product.Oid);

                                    if (part == null)
                                    {
                                        await view.AddServiceOrderActivityPart(product, valueBag.Barcode, quantity);
                                    }
                                    else
                                    {
                                        // A part with no unit of its own counts in the product's sell unit.
                                        part.ProductUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, part.ProductUnitOid != 0 ? part.ProductUnitOid : product.DefaultSellUnitOid);

                                        if (part.ProductUnit != null)
                                        {
                                            // Quantity is converted to whole units, rounding up.
                                            // For example, a scanned quantity of 5 with a unit
                                            // quantity of 12 gives Ceiling(0.4167) = 1 more unit,
                                            // and 24 gives 2. If there is no unit, the part is
                                            // saved unchanged.
                                            part.UnitQuantityUsed += Math.Ceiling(quantity / part.ProductUnit.Quantity);
                                        }

                                        await dbConnection.UpdateAsync(part);

                                        // Only the part's own view is refreshed, not the whole
                                        // screen, so the technician keeps their scroll position.
                                        var serviceOrderActivityPartView = view.GetView(part);
                                        if (serviceOrderActivityPartView != null)
                                        {
                                            var serviceOrderActivityPartViewModel = serviceOrderActivityPartView.ViewModel;
                                            serviceOrderActivityPartViewModel.SelectedObject = part;
                                            await serviceOrderActivityPartView.UpdateBindings(serviceOrderActivityPartViewModel);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The scan is marked handled on every path that does not throw, including when the
                // technician answers NO or no labour activity is found.
                valueBag.Handled = true;
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        public void PopulateToolbarItems(Page page)
        {
            var toolbarItems = page.ToolbarItems;

            // Scan starts the device camera scanner on the hosting page. Attachments runs the view
            // model command only when a view model is bound.
            toolbarItems.Add(new ToolbarItem("Scan", ViewHelper.GetButtonPath("Barcode"), new Action(() => { DeviceHelper.CameraScan(page); }), order: ToolbarItemOrder.Primary));
            toolbarItems.Add(new ToolbarItem("Attachments", ViewHelper.GetButtonPath("Attachment"), new Action(() => { ViewModel?.ShowAttachmentsView.Execute(null); }), order: ToolbarItemOrder.Primary));
        }

        public async Task UpdateBindings(BaseViewModel viewModel)
        {
            // Callers must pass a ServiceCallEditViewModel; any other type reaches the overload
            // below as null.
            await UpdateBindings(viewModel as ServiceCallEditViewModel);
        }

        public async Task UpdateBindings(ServiceCallEditViewModel serviceOrderCallViewModel)
        {
            var serviceCall = serviceOrderCallViewModel.ServiceCall;

            if (serviceCall != null)
            {
                if (allowPartsNotesToAllActivities == null)
                {
                    // Read once and cached in the field, so later rebinds skip this database
                    // lookup.
                    allowPartsNotesToAllActivities = await SystemReferenceHelper.GetBooleanAsync("ALLOW-ALL-ACTIVITIES-ADD-PARTS-NOTES");
                }

                // Combines the service order number and the call number into one header line.
                ServiceOrderTransactionNumberLabel.Text = $"SRVORD # {serviceCall.ServiceOrderTransactionNumber} - Call # {serviceCall.TransactionNumber}";

                var dbConnection = DatabaseHelper.GetAsyncConnection();

                // Loads the related records onto the call so that bindings can show them. The
                // customer is looked up by server Oid, the others by local key.
                serviceCall.Customer = await DatabaseHelper.GetObjectByServerOid<Card>(dbConnection, serviceCall.CustomerOid);
                serviceCall.Machine = await DatabaseHelper.GetObjectByKey<Machine>(dbConnection, serviceCall.MachineOid);
                serviceCall.Product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, serviceCall.ProductOid);
                serviceCall.AssignedTo = await DatabaseHelper.GetObjectByKey<User>(dbConnection, serviceCall.AssignedToOid);

                var activities = await ServiceCallActivityHelper.GetServiceCallActivitiesAsync(serviceCall);

                // A call with no activities gets default ones, which are inserted straight away.
                // Because they are saved, later rebinds find them and do not create them again.
                if (activities.Count == 0)
                {
                    activities = new System.Collections.Generic.List<ServiceCallActivity>();

                    var types = await dbConnection.Table<SystemReference>().Where(r => r.SystemTypeName == "SERVICE-ORDER-ACTIVITY-TYPE" && (r.Code == "LBR" || r.Code == "TRVL")).ToListAsync();

                    // Sorting the codes in descending order puts TRVL before LBR, so travel is
                    // created and shown first. A type missing from SystemReference is simply not
                    // created.
                    foreach (var type in types.OrderByDescending(t => t.Code))
                    {
                        var serviceCallActivity = new ServiceCallActivity()
                        {
                            ServiceCallOid = serviceCall.Oid,
                            Date = System.DateTime.Now.ToLocalTime(),
                            TypeOid = type.Oid
                        };

                        await dbConnection.InsertAsync(serviceCallActivity);

                        serviceCallActivity.ServiceCall = serviceCall;
                        activities.Add(serviceCallActivity);
                    }
                }

                // Child views are always rebuilt from the database, so a rebind drops any unsaved
                // state held in the old activity views.
                ServiceOrderActivityListView.Children.Clear();

                foreach (var activity in activities)
                {
                    // Each activity view gets this view as its parent along with the cached
                    // setting, which has been loaded by now.
                    var view = new ServiceCallActivityEditView(Owner, this, allowPartsNotesToAllActivities.Value);

                    var viewModel = new ServiceCallActivityEditViewModel
                    {
                        SelectedObject = activity
                    };

                    await view.UpdateBindings(viewModel);

                    ServiceOrderActivityListView.Children.Add(view);
                }

                var meterCounts = await ServiceCallMeterCountHelper.GetMeterCountsAsync(serviceCall);

                // Meter counts are created the first time, one per meter on the machine. With no
                // machine, the list stays empty and nothing is inserted.
                if (meterCounts.Count == 0)
                {
                    var machine = await DatabaseHelper.GetObjectByKey<Machine>(dbConnection, serviceCall.MachineOid);

                    if (machine != null)
                    {
                        meterCounts = new System.Collections.Generic.List<ServiceCallMeterCount>();

                        foreach (var meter in await MeterHelper.GetMetersAsync(machine))
                        {
                            var meterCount = new ServiceCallMeterCount
                            {
                                ServiceCall = serviceCall.Oid,
                                MeterOid = meter.Oid,
                                Meter = meter
                            };

                            meterCounts.Add(meterCount);
                        }

                        // Saving the new counts means the finalise check, which queries them by
                        // call Oid, can find them.
                        await dbConnection.InsertAllAsync(meterCounts);
                    }
                }

                MeterCountListView.Children.Clear();
                foreach (var meterCount in meterCounts)
                {
                    var view = new ServiceCallMeterCountDetailView(Owner);

                    var viewModel = new ServiceCallMeterCountDetailViewModel
                    {
                        SelectedObject = meterCount
                    };

                    view.UpdateBindings(viewModel);

                    MeterCountListView.Children.Add(view);
                }

                // The factory creates a new MemoryStream each time the image is read, so the image
                // can load more than once from the same bytes.
                SignatureImage.Source = serviceCall.Signature != null ? ImageSource.FromStream(() => new MemoryStream(serviceCall.Signature)) : null;
                // Finalising and adding activities are possible only while the call is Pending.
                // Once it is posted, both buttons are hidden on the next rebind.
                FinaliseServiceCallButton.IsVisible = serviceCall.Status == TransactionStatus.Pending;
                AddServiceOrderActivityButton.IsVisible = FinaliseServiceCallButton.IsVisible;
            }

            // The binding context is set after the child views are built. An empty property name
            // then tells every binding to refresh.
            BindingContext = serviceOrderCallViewModel;
            serviceOrderCallViewModel.OnPropertyChanged(string.Empty);

            // The content is shown once binding has finished, even when there is no service call.
            StackLayout.IsVisible = true;
        }

        private async void AddServiceOrderActivityButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ViewModel != null)
                {
                    var serviceCall = ViewModel.ServiceCall;

                    if (serviceCall != null)
                    {
                        var dbConnection = DatabaseHelper.GetAsyncConnection();

                        // Lists every activity type by its description. Cancelling or dismissing
                        // the sheet returns a value that matches no type, so nothing is added.
                        var types = await SystemReferenceHelper.GetSystemReferencesByTypeAsync(dbConnection, "SERVICE-ORDER-ACTIVITY-TYPE");

                        var desc = await Owner.DisplayActionSheet("Pick an activity type", "Cancel", null, types.Select(l => l.Description).ToArray());

                        // The chosen description is mapped back to its type. If two types share a
                        // description, the first match is used.
                        var type = await dbConnection.Table<SystemReference>().Where(l => l.SystemTypeName == "SERVICE-ORDER-ACTIVITY-TYPE" && l.Description == desc).FirstOrDefaultAsync();

                        if (type != null)
                        {
                            var serviceCallActivity = new ServiceCallActivity { ServiceCallOid = serviceCall.Oid };
                            serviceCallActivity.Date = DateTime.Now.ToLocalTime();
                            serviceCallActivity.TypeOid = type.Oid;
                            serviceCallActivity.ServiceCall = serviceCall;

                            // The activity is saved before its view is built, so its Oid exists
                            // for later part and note edits.
                            await dbConnection.InsertAsync(serviceCallActivity);

                            var viewModel = new ServiceCallActivityEditViewModel { SelectedObject = serviceCallActivity };

                            var view = new ServiceCallActivityEditView(Owner, this, allowPartsNotesToAllActivities.Value);
                            await view.UpdateBindings(viewModel);

                            ServiceOrderActivityListView.Children.Add(view);

                            // Scrolls to the new activity so it can be edited right away.
                            await this.ScrollToAsync(view, ScrollToPosition.End, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void FinaliseServiceCallButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each check below runs only while process is still true, so only the first
                // failing rule is reported.
                var process = true;

                var serviceCall = ViewModel?.ServiceCall;

                if (serviceCall == null)
                {
                    process = false;
                }

                if (process)
                {
                    if (serviceCall.Signature == null)
                    {
                        await Owner.DisplayAlert("Warning", "Signature is required", "OK");
                        process = false;
                    }
                }

                if (process)
                {
                    // A signed-by name is required whenever there is a signature.
                    if (serviceCall.Signature != null && string.IsNullOrEmpty(serviceCall.SignedBy))
                    {
                        await Owner.DisplayAlert("Warning", "Signed By is required", "OK");
                        process = false;
                    }
                }


                if (process)
                {
                    var dbConnection = DatabaseHelper.GetAsyncConnection();

                    var activities = await ServiceCallActivityHelper.GetServiceCallActivitiesAsync(serviceCall);

                    foreach (var activity in activities)
                    {
                        // The type is loaded here for the messages, and also because the labour
                        // check after the loop relies on activity.Type being set.
                        activity.Type = await DatabaseHelper.GetObjectByKey<SystemReference>(dbConnection, activity.TypeOid);

                        // DateTime.MinValue means the time was never entered.
                        if (activity.StartTime == DateTime.MinValue)
                        {
                            await Owner.DisplayAlert("Warning", $"Start time for activity {(activity.Type != null ? activity.Type.Value : string.Empty)} must be set", "OK");
                            process = false;
                            break;
                        }

                        if (activity.EndTime == DateTime.MinValue)
                        {
                            await Owner.DisplayAlert("Warning", $"End time for activity {(activity.Type != null ? activity.Type.Value : string.Empty)} must be set", "OK");
                            process = false;
                            break;
                        }

                        var elapsedTime = activity.EndTime - activity.StartTime;

                        // End must not be before start, but equal times are allowed. For example,
                        // start 10:00 and end 09:30 gives -1800 seconds and is rejected, while
                        // 10:00 to 10:00 gives 0 and passes.
                        if (elapsedTime.TotalSeconds < 0)
                        {
                            await Owner.DisplayAlert("Warning", $"End time ({activity.EndTime.ToLocalTime():HH\\:mm}) for activity {(activity.Type != null ? activity.Type.Value : string.Empty)} must not be before the start time ({activity.StartTime.ToLocalTime():HH\\:mm})", "OK");
                            process = false;
                            break;
                        }
                    }

                    if (process)
                    {
                        // At least one activity must have the LBR type code.
                        if (!activities.Any(l => l.Type?.Code == "LBR"))
                        {
                            await Owner.DisplayAlert("Warning", "At least one labour activity is required?", "OK");
                            process = false;
                        }
                    }

                    if (process)
                    {
                        // Read through the helper so each count has its Meter for the check.
                        var meterCounts = await ServiceCallMeterCountHelper.GetMeterCountsAsync(serviceCall);

                        // A count of zero counts as not captured. It is rejected only for meters
                        // marked CountRequired, and a missing Meter is treated as not required.
                        if (meterCounts.Any(m => m.NewCount == 0 && (m.Meter?.CountRequired ?? false)))
                        {
                            await Owner.DisplayAlert("Warning", "You must capture a count for each meter.", "OK");
                            process = false;
                        }
                    }

                    if (process)
                    {
                        // The final confirmation: answering No leaves the call Pending and unsaved.
                        process = await Owner.DisplayAlert("Warning", "You are going to submit this service call, are your sure you want to continue?", "Yes", "No");
                    }

                    if (process)
                    {
                        try
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Saving...", AltelorApplication.DefaultMaskType);

                            // The status changes only after every check has passed. The record is
                            // saved before it is queued, so the queue item refers to stored data.
                            serviceCall.Status = TransactionStatus.Posted;
                            await dbConnection.InsertOrReplaceAsync(serviceCall);

                            await TransactionQueueHelper.Enqueue(TransactionQueueItemType.FinaliseServiceCall, serviceCall.Oid, string.Empty);
                            // Runs the queue straight away. If it fails, the loading mask still
                            // closes and the outer catch reports the error, so navigation is
                            // skipped.
                            await TransactionQueueHelper.ExecuteQueueAsync();
                        }
                        finally
                        {
                            UserDialogs.Instance.HideLoading();
                        }

                        // On a plain page, the view closes after submitting. In the master-detail
                        // layout, the call list is reloaded and its selection is raised again
                        // instead.
                        if (!ViewHelper.IsMasterPage(this.Owner))
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            if (AltelorApplication.MasterPage.GetLeftNavigator()?.Content is ServiceCallListView listView)
                            {
                                if (listView != null)
                                {
                                    await listView.SearchList(string.Empty, null);
                                    listView.RaiseSelectedItemChangedEvent();
                                    // Rebinding hides the finalise and add buttons, because the
                                    // call is no longer Pending.
                                    await UpdateBindings(ViewModel);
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

        /// <summary>
        /// The signed-by name is saved whenever the entry loses focus. Finalising reads it from the
        /// saved call.
        /// </summary>
        private async void SignedByEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try
            {
                if (ViewModel?.ServiceCall != null)
                {
                    var serviceCall = ViewModel.ServiceCall;

                    var dbConnection = DatabaseHelper.GetAsyncConnection();

                    if (sender is Entry entry)
                    {
                        // If the sender is not an Entry, the call is still saved with its current
                        // name.
                        serviceCall.SignedBy = entry.Text;
                    }

                    await dbConnection.UpdateAsync(serviceCall);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private async void SignNowButtonClicked(object sender, EventArgs e)
        {
            var signature = new Signature();
            // Sets this view as the page's signature handler, which receives the captured image
            // stream.
            signature.SignatureHandler = this;
            await Navigation.PushModalAsync(signature);
        }

        private void PhoneLabel_Clicked(object sender, EventArgs e)
        {
            // Any failure is silently ignored, such as a device with no dialer or a null view
            // model.
            try
            {
                // From Xamarin.Essentials
                PhoneDialer.Open(ViewModel.ServiceCall.CustomerPhone);
            }
            catch { }
        }

        private async void EmailLabel_Clicked(object sender, EventArgs e)
        {
            // Errors are swallowed here, as with the phone link, so a device that cannot compose
            // email does nothing.
            try
            {
                await Email.ComposeAsync(new EmailMessage
                {
                    To = { ViewModel.ServiceCall.EmailAddress }
                }); ;
            }
            catch { }
        }
    }
}
