/*
 * Builds the service call detail screen. UpdateBindings loads the call's customer, machine,
 * product and assigned user from the local database and fills the activity and meter count lists.
 * It then sets the BindingContext so the XAML grids bound to ServiceCall show the loaded values,
 * and reveals the layout, which starts hidden. If the call has no meter counts, one is created and
 * stored for each of the machine's meters. The tap handlers read ServiceCall through the
 * BindingContext, so they only act after UpdateBindings has run.
 */
using Altelor.App.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.ServiceCalls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceCallDetailView : ScrollView, IDetailView
    {
        public ServiceCallDetailView()
        {
            InitializeComponent();
        }

        public Page Owner { get; set; }

        public string Title => "Service Call";

        public View View
        {
            get
            {
                return this;
            }
        }

        ViewModel.BaseViewModel IDetailView.ViewModel => ViewModel;

        /// <summary>
        /// This is a cast of BindingContext, so it is null until UpdateBindings assigns it, or if
        /// the context is of another type.
        /// </summary>
        private ViewModel.ServiceCallDetailViewModel ViewModel => BindingContext as ViewModel.ServiceCallDetailViewModel;

        public async void OnServiceOrderActivityItemSelected(object sender, ItemTappedEventArgs args)
        {
            try
            {
                // Rows wrap their object in Data. Only rows whose Data is a ServiceCallActivity
                // open a page; any other tapped row is ignored.
                if (args.Item is ViewModel.ListViewDisplay listViewDisplay &&
                    listViewDisplay.Data is Core.DataTransferObjects.App.ServiceCallActivity serviceCallActivity)
                {
                    // Each tap gets its own new ServiceCallActivityDetailViewModel, so no state
                    // carries over between activity pages.
                    await Navigation.PushAsync(ViewHelper.GenerateDetailPage<ServiceCallActivityDetailView>(serviceCallActivity, Navigation, new ViewModel.ServiceCallActivityDetailViewModel()));
                }
            }
            catch (Exception ex)
            {
                // This is an async void handler, so an exception would not reach the caller; it is
                // shown to the user here instead.
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        public void PopulateToolbarItems(Page page)
        {
            var toolbarItems = page.ToolbarItems;
        }

        /// <summary>
        /// The view model must not be null, because its ServiceCall is read before any check.
        /// </summary>
        public async Task UpdateBindings(ViewModel.ServiceCallDetailViewModel serviceOrderCallViewModel)
        {
            var serviceCall = serviceOrderCallViewModel.ServiceCall;

            // When ServiceCall is null, both lists keep their previous items, but the binding
            // context is still set and the layout is still shown.
            if (serviceCall != null)
            {
                // Get Basic Info
                ServiceOrderTransactionNumberLabel.Text = string.Format("SRVORD # {0} - Call # {1}", serviceCall.ServiceOrderTransactionNumber, serviceCall.TransactionNumber);

                var dbConnection = DatabaseHelper.GetAsyncConnection();

                // Customer and AssignedTo are found by server oid, while Machine and Product are
                // found by local key. They are stored on the call so that bindings such as
                // Customer.Name and AssignedTo.FullName resolve.
                serviceCall.Customer = await DatabaseHelper.GetObjectByServerOid<Core.DataTransferObjects.App.Card>(dbConnection, serviceCall.CustomerOid);
                serviceCall.Machine = await DatabaseHelper.GetObjectByKey<Core.DataTransferObjects.App.Machine>(dbConnection, serviceCall.MachineOid);
                serviceCall.Product = await DatabaseHelper.GetObjectByKey<Core.DataTransferObjects.App.Product>(dbConnection, serviceCall.ProductOid);
                serviceCall.AssignedTo = await DatabaseHelper.GetObjectByServerOid<Core.DataTransferObjects.App.User>(dbConnection, serviceCall.AssignedToOid);

                // Get Service Call Activities
                List<ViewModel.ListViewDisplay> displays = new List<ViewModel.ListViewDisplay>();
                List<Core.DataTransferObjects.App.ServiceCallActivity> activities = await BusinessLogic.ServiceCallActivityHelper.GetServiceCallActivitiesAsync(serviceCall);
                foreach (var activity in activities)
                {
                    // A missing type shows as "N/A". Times are converted to local time, for
                    // example "Repair 09:30 - 11:00".
                    var type = await DatabaseHelper.GetObjectByKey<Core.DataTransferObjects.App.SystemReference>(dbConnection, activity.TypeOid);
                    displays.Add(new ViewModel.ListViewDisplay()
                    {
                        Data = activity,
                        Text = $"{(type != null ? type.Value : "N/A")} {activity.StartTime.ToLocalTime().ToString("HH:mm")} - {activity.EndTime.ToLocalTime().ToString("HH:mm")}",
                        Detail = activity.RepairedDescription
                    });
                }
                ServiceOrderActivityListView.ItemsSource = displays;
                // The height is set after ItemsSource, so it is measured with the new items.
                ServiceOrderActivityListView.HeightRequest = ViewHelper.GetHeight<ViewModel.ListViewDisplay>(ServiceOrderActivityListView);

                // Get Meter Counts
                var meterCounts = await BusinessLogic.ServiceCallMeterCountHelper.GetMeterCountsAsync(serviceCall);
                // Counts are created only when none exist and the machine is found; otherwise the
                // list stays empty.
                if (meterCounts.Count == 0)
                {
                    var machine = await DatabaseHelper.GetObjectByKey<Core.DataTransferObjects.App.Machine>(dbConnection, serviceCall.MachineOid);
                    if (machine != null)
                    {
                        meterCounts = new List<Core.DataTransferObjects.App.ServiceCallMeterCount>();
                        var meters = await BusinessLogic.MeterHelper.GetMetersAsync(machine);
                        foreach (var meter in meters)
                        {
                            // A new count only links the call and the meter, so its NewCount keeps
                            // its default value.
                            var meterCount = new Core.DataTransferObjects.App.ServiceCallMeterCount()
                            {
                                ServiceCall = serviceCall.Oid,
                                MeterOid = meter.Oid,
                                Meter = meter
                            };
                            meterCounts.Add(meterCount);
                        }
                        // All the new rows are written in a single transaction.
                        await dbConnection.InsertAllAsync(meterCounts, true);
                    }
                }

                displays = new List<ViewModel.ListViewDisplay>();
                foreach (var meterCount in meterCounts)
                {
                    // Every count must have its Meter loaded, because its Name is read without a
                    // null check.
                    displays.Add(new ViewModel.ListViewDisplay()
                    {
                        Data = meterCount,
                        Text = meterCount.Meter.Name,
                        Detail = meterCount.NewCount.ToString()
                    });
                }
                MeterCountListView.ItemsSource = displays;
                MeterCountListView.HeightRequest = ViewHelper.GetHeight<ViewModel.ListViewDisplay>(MeterCountListView);
            }

            // The context is assigned only after the related objects are filled in. An empty
            // property name tells the bindings that every property changed, so they all refresh.
            BindingContext = serviceOrderCallViewModel;
            serviceOrderCallViewModel.OnPropertyChanged(string.Empty);

            // The layout starts with IsVisible="False" in XAML, which keeps half-loaded data off
            // screen.
            StackLayout.IsVisible = true;
        }

        /// <summary>
        /// This is the IDetailView entry point. Any view model that is not a
        /// ServiceCallDetailViewModel becomes null here.
        /// </summary>
        public async Task UpdateBindings(ViewModel.BaseViewModel viewModel)
        {
            await UpdateBindings(viewModel as ViewModel.ServiceCallDetailViewModel);
        }

        private async void TapAddressGesture_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (ViewModel?.ServiceCall != null)
                {
                    var serviceCall = ViewModel.ServiceCall;

                    // The address is rebuilt from the customer address fields stored flat on the
                    // call. Both Name and DisplayName use the address name.
                    var address = new Core.DataTransferObjects.App.Address()
                    {
                        DisplayName = serviceCall.CustomerAddressName,
                        Name = serviceCall.CustomerAddressName,
                        Suburb = serviceCall.CustomerAddressSuburbName,
                        Street1 = serviceCall.CustomerAddressStreet1,
                        Street2 = serviceCall.CustomerAddressStreet2,
                        Street3 = serviceCall.CustomerAddressStreet3,
                        Street4 = serviceCall.CustomerAddressStreet4
                    };

                    BusinessLogic.AddressHelper.NavigateToAddress(address);
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        private void PhoneLabel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Any exception is ignored, including one from a device that has no dialer.
                Xamarin.Essentials.PhoneDialer.Open(ViewModel.ServiceCall.CustomerPhone);
            }
            catch { }
        }

        private async void EmailLabel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The message has one recipient, the call's email address, added through the To
                // collection initializer.
                var message = new Xamarin.Essentials.EmailMessage
                {
                    To = { ViewModel.ServiceCall.EmailAddress }
                };
                await Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch { }
        }
    }
}
