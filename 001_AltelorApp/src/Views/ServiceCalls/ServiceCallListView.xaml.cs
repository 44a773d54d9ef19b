/*
 * Shows service calls as a filterable list and opens the chosen call in a detail view. SearchList
 * reloads calls through the view model, then reads each call's customer and its labour activity
 * from the local SQLite database to build the display rows. ShowDetailView handles selection in
 * three ways: pending calls raise OnSelected, open calls fill the right frame on tablet or
 * desktop, and on phones open calls are pushed as a new page. The Filter and Refresh toolbar items
 * both end in SearchList. Refresh first sends queued transactions and downloads calls, guarded by
 * a static flag shared by every instance.
 */
using SQLite;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Altelor.Core.Portable.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.Views.ServiceCalls
{
    public partial class ServiceCallListView : StackLayout, IListView
    {
        /// <summary>
        /// Holds 0 when idle and 1 while RefreshList runs; being static, it allows one refresh at a
        /// time across all instances of this view.
        /// </summary>
        static int refreshListLock;

        public ServiceCallListView()
        {
            InitializeComponent();
            this.BindingContext = new ServiceCallListViewModel() { CurrentNavigation = Navigation };
        }

        public event EventHandler<DataEventArgs<object>> OnSelected;
        public Page Page { get; set; }

        object IListView.BindingContext
        {
            get { return BindingContext; }
        }

        public string PageTitle
        {
            get
            {
                return "Service Calls";
            }
        }

        public View View
        {
            get
            {
                return this;
            }
        }

        public bool Initialized
        {
            get;
            set;
        }

        private ServiceCallListViewModel ViewModel
        {
            get { return BindingContext as ServiceCallListViewModel; }
        }

        public async Task OnAppearing()
        {
        }

        public async void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            // Tapped items that are not ListViewDisplay rows are ignored; a row whose Data is not
            // a ServiceCall passes null, which clears the detail area on tablet or desktop.
            var customerDisplay = args.Item as ListViewDisplay;
            if (customerDisplay != null)
            {
                // Storing the call lets RefreshList pass it as the key that reselects the same row
                // after reloading.
                ViewModel.SelectedObject = customerDisplay.Data as ServiceCall;
                await ShowDetailView(customerDisplay.Data as ServiceCall);
            }
        }

        public void PopulateToolbarItems(Page page)
        {
            var items = page.ToolbarItems;
            ToolbarItem item = new ToolbarItem("Filter", ViewHelper.GetButtonPath("Filter"), () => { }, ToolbarItemOrder.Secondary);
            item.Clicked += async (object sender, EventArgs e) =>
            {
                var names = Enum.GetNames(typeof(ServiceCallFilter));

                // Labels come from enum names by putting a space before each capital that is not
                // at a word start and lowercasing it, so a name like AllOpen shows as "All open".
                var action = await page.DisplayActionSheet("Filter Options", "Cancel", null, names.Select(l => Regex.Replace(l, @"\B[A-Z]", m => $" {m.ToString().ToLower()}")).ToArray());

                ServiceCallFilter filter;
                if (action != null)
                {
                    // Removing the spaces and ignoring case turns a label back into its enum name,
                    // so "All open" parses to AllOpen.
                    if (Enum.TryParse(action.Replace(" ", string.Empty), true, out filter))
                    {
                        ViewModel.Filter = filter;
                        // Empty search text and a null key mean no row is reselected after the
                        // filter changes.
                        await SearchList(String.Empty, null);
                    }
                }
            };

            items.Add(item);

            items.Add(new ToolbarItem("Refresh List", ViewHelper.GetButtonPath("Refresh"), async () =>
            {
                await RefreshList();
            }, ToolbarItemOrder.Secondary));
        }

        public async void RaiseSelectedItemChangedEvent()
        {
            // A hidden list means no calls were loaded, so there is nothing to show and the detail
            // area is cleared.
            if (!ListServiceOrderCall.IsVisible)
            {
                await ShowDetailView(null);
            }
            else
            {
                var data = ListServiceOrderCall.SelectedItem as ListViewDisplay;
                if (data != null)
                    await ShowDetailView(data.Data as ServiceCall);
            }
        }

        public async Task SearchList(string searchText, IKey key)
        {
            // Uses the same word-splitting as the filter menu, so the label matches the chosen
            // menu entry.
            filterLabel.Text = Regex.Replace(ViewModel.Filter.ToString(), @"\B[A-Z]", m => $" {m.ToString().ToLower()}");

            await ViewModel.ExecuteLoadItemsCommand();
            // The empty-state panel and the list (set below) are shown in turn, never both at
            // once.
            StkNoData.IsVisible = !ViewModel.ServiceCalls.Any();

            var listViewDisplays = new List<ListViewDisplay>();

            var dbConnection = DatabaseHelper.GetAsyncConnection();

            // Only labour activities count toward the time shown. If the labour type row is
            // absent, every row falls back to the call's own date.
            var type = await dbConnection.Table<SystemReference>().Where(r => r.SystemTypeName == "SERVICE-ORDER-ACTIVITY-TYPE" && r.Code == "LBR").FirstOrDefaultAsync();
            foreach (var serviceCall in ViewModel.ServiceCalls)
            {
                var call = serviceCall;
                // One lookup per call fills Customer; if none is found, the row's customer part is
                // empty because of the null-conditional Name.
                call.Customer = await DatabaseHelper.GetObjectByServerOid<Card>(dbConnection, call.CustomerOid);
                ServiceCallActivity activity = null;
                if (type != null)
                    activity = await dbConnection.Table<ServiceCallActivity>().Where(a => a.ServiceCallOid == call.Oid && a.TypeOid == type.Oid && a.Date >= DateTime.Today).FirstOrDefaultAsync();
                listViewDisplays.Add(new ListViewDisplay()
                {
                    Data = serviceCall,
                    Text = String.Format("SRVORD # {0} - Call {1}", serviceCall.ServiceOrderTransactionNumber, serviceCall.TransactionNumber),
                    Detail = String.Format("{0:dd/MM HH:mm} - {1}", activity == null ? serviceCall.Date.ToLocalTime() : activity.Date.Date.Add(activity.StartTime.ToLocalTime().TimeOfDay), serviceCall.Customer?.Name)
                });
            }

            ListServiceOrderCall.ItemsSource = listViewDisplays;
            ListServiceOrderCall.IsVisible = !StkNoData.IsVisible;

            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                // On wide layouts, the row whose call Oid matches the key is selected again; Find
                // returns null when it is gone, leaving nothing selected.
                if (key != null)
                    ListServiceOrderCall.SelectedItem = listViewDisplays.Find(d => (d.Data as ServiceCall).Oid == key.Oid);
            }
        }

        public async Task ShowDetailView(ServiceCall serviceCall)
        {
            if (serviceCall != null)
            {
                // Calls in any status other than Pending or Open produce no view.
                if (serviceCall.Status == TransactionStatus.Pending)
                {
                    OnSelected?.Invoke(this, new DataEventArgs<object>(serviceCall));
                }
                else if (serviceCall.Status == TransactionStatus.Open)
                {
                    if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
                    {
                        var detailView = new ServiceCallDetailView();
                        await detailView.UpdateBindings(new ServiceCallDetailViewModel { SelectedObject = serviceCall });

                        // If the master page has no right frame, the prepared detail view is
                        // simply not shown.
                        var detail = AltelorApplication.MasterPage.GetRightFrame();
                        if (detail != null)
                            detail.Content = detailView;
                    }
                    else
                    {
                        var detailView = new ServiceCallDetailView();
                        await detailView.UpdateBindings(new ServiceCallDetailViewModel { SelectedObject = serviceCall });
                        await Navigation.PushAsync(new ContentPage { Content = detailView });
                    }
                }
            }
            else
            {
                if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
                {
                    var detail = AltelorApplication.MasterPage.GetRightFrame();
                    if (detail != null)
                        detail.Content = null;
                }
            }
        }

        async Task RefreshList()
        {
            // The flag is set to 1 only if it was 0, so a refresh requested while another runs
            // returns at once without doing anything.
            if (Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
            {
                try
                {
                    // Local queued changes go out before the download, so the list is then rebuilt
                    // from server data with the previous selection kept.
                    await TransactionQueueHelper.ExecuteQueueAsync();
                    await ServiceCallHelper.DownloadAsync(true, true, true);
                    await SearchList(String.Empty, ViewModel.SelectedObject);
                    // This call is async void and is not awaited, so the flag may be released
                    // before the detail view finishes loading.
                    RaiseSelectedItemChangedEvent();
                }
                finally
                {
                    // Resetting in finally lets later refreshes run even if the queue, download or
                    // search throws.
                    refreshListLock = 0;
                }
            }
        }
    }
}
