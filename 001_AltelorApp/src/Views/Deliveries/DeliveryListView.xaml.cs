/*
 * Shows a list of deliveries, turning each delivery loaded by the view model into a display row
 * with a transaction label and a day/month time stamp, and swapping in a no-data panel when the
 * list is empty. A selection goes from the list through RaiseSelectedItemChangedEvent, which
 * unwraps the selected item to a Delivery, raises OnSelected for the parent and stores it on the
 * view model. On tablet and desktop it clears the right frame when nothing is selected.
 * ShowDetailView routes by status: open deliveries go to the parent through OnSelected, and
 * posting ones are shown read-only. The toolbar refresh sends queued transactions, downloads
 * changes and reloads the list, and a static flag stops refreshes from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Functions;
using Xamarin.Forms;

namespace Altelor.App.Views.Deliveries
{
    /// <summary>
    /// Holds a delivery line together with two display strings prepared for it.
    /// </summary>
    public class DeliveryLineDisplay
    {
        public string CardIDWithName { get; set; }
        public string AddressDisplay { get; set; }

        public DeliveryLine DeliveryLine { get; set; }
    }
    /// <summary>
    /// An list view of page.
    /// </summary>
    public partial class DeliveryListView : StackLayout, IListView
    {
        #region Private Fields
        /// <summary>
        /// Shared by every instance of this view: 0 means idle and 1 means a refresh is running.
        /// RefreshList sets it atomically and resets it when done.
        /// </summary>
        private static int refreshListLock;
        #endregion

        #region Constructor
        public DeliveryListView()
        {
            InitializeComponent();

            // The view model gets this view's Navigation at construction time, so it uses the
            // navigation that exists at that point.
            BindingContext = new DeliveryListViewModel
            {
                CurrentNavigation = this.Navigation,
            };
        }
        #endregion

        #region Events
        public event EventHandler<DataEventArgs<object>> OnSelected;
        #endregion

        #region Public Properties

        public Page Page { get; set; }

        public string PageTitle => "Deliveries";

        public View View => this;

        public bool Initialized { get; set; }
        #endregion

        #region Private Properties
        private DeliveryListViewModel ViewModel => BindingContext as DeliveryListViewModel;
        #endregion

        #region Public Methods
        /// <summary>
        /// There is no work to do on appearing, so this returns an already completed task.
        /// </summary>
        public Task OnAppearing()
        {
            return Task.FromResult<object>(null);
        }

        public void OnItemSelected(object sender, ItemTappedEventArgs args)
        {
            RaiseSelectedItemChangedEvent();
        }
        #endregion

        public void PopulateToolbarItems(Page page)
        {
            // Adds the refresh button at priority 0. Its action awaits RefreshList, so taps made
            // while a refresh runs are ignored by the lock.
            page.ToolbarItems.Add(new ToolbarItem(
               "Refresh List", //name
               ViewHelper.GetButtonPath("Refresh"), //icon
              async () => await RefreshList() //action
              , ToolbarItemOrder.Primary, 0)); //position
        }

        public void RaiseSelectedItemChangedEvent()
        {
            // SelectedItem can be a Delivery, which SearchList assigns directly on tablet and
            // desktop, or a ListViewDisplay row from a user tap, so both forms are unwrapped.
            Delivery tmpSelectedObject = ListDelivery.SelectedItem as Delivery;

            if (tmpSelectedObject == null)
            {
                ListViewDisplay tmpListViewDisplay = ListDelivery.SelectedItem as ListViewDisplay;

                if (tmpListViewDisplay != null)
                {
                    tmpSelectedObject = tmpListViewDisplay.Data as Delivery;
                }
            }

            if (tmpSelectedObject != null)
            {
                // Raise parents selected event.
                OnSelected?.Invoke(this, new DataEventArgs<object>(tmpSelectedObject));
            }
            //On tablet we need to clean the detail screen.
            else if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                Frame tmpFrame = AltelorApplication.MasterPage.GetRightFrame();
                if (tmpFrame != null)
                {
                    tmpFrame.Content = null;
                }
            }

            // Set View model property.
            ViewModel.SelectedObject = tmpSelectedObject;
        }

        /// <summary>
        /// Reloads the deliveries through the view model, then rebuilds the rows. On tablet and
        /// desktop it reselects the delivery whose Oid matches key, or the first delivery when key
        /// is null. With an empty list, SelectedItem becomes null.
        /// </summary>
        public async Task SearchList(string searchText, IKey key)
        {
            await ViewModel.ExecuteLoadItemsCommand();

            // The no-data panel and the list are shown in opposite states. A list with 0
            // deliveries shows only the panel.
            this.StkNoData.IsVisible = !ViewModel.Deliveries.Any();

            var tmpDeliveryList = new List<ListViewDisplay>();

            foreach (Core.DataTransferObjects.App.Delivery tmpDelivery in ViewModel.Deliveries)
            {
                // For a delivery with transaction number 1234, Text is "SALDLY # 1234" and Detail
                // gives the day, month, hour and minute without a year.
                tmpDeliveryList.Add(new ListViewDisplay
                {
                    Data = tmpDelivery,
                    Text = string.Format("SALDLY # {0}", tmpDelivery.TransactionNumber),
                    Detail = string.Format("{0:dd/MM HH:mm}", tmpDelivery.Date)
                });
            }

            this.ListDelivery.ItemsSource = tmpDeliveryList;
            this.ListDelivery.IsVisible = !this.StkNoData.IsVisible;


            if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
            {
                // Assigns a Delivery object rather than its display row, which
                // RaiseSelectedItemChangedEvent handles through its first cast.
                ListDelivery.SelectedItem = key != null ? ViewModel.Deliveries.FirstOrDefault(l => l.Oid == key.Oid) : ViewModel.Deliveries.FirstOrDefault();

                // The selection event, and with it the detail display, is raised only when a page
                // is set and it is a master page.
                if (Page != null && ViewHelper.IsMasterPage(Page))
                {
                    RaiseSelectedItemChangedEvent();
                }
            }

        }

        /// <summary>
        /// A null delivery clears the right frame on tablet and desktop. Statuses other than "Open"
        /// and "Posting" do nothing.
        /// </summary>
        public async Task ShowDetailView(Core.DataTransferObjects.App.Delivery delivery)
        {
            if (delivery != null)
            {
                // If open then we must still edit.
                if (delivery.Status == "Open")
                {
                    OnSelected?.Invoke(this, new DataEventArgs<object>(delivery));
                }
                //If posting then we allow user to view the detail only.
                else if (delivery.Status == "Posting")
                {
                    DeliveryDetailView tmpDetailView;
                    #region Master/Detail
                    //Display on master detail page.
                    if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
                    {
                        AltelorMaster tmpMaster = AltelorApplication.MasterPage;
                        DeliveryDetailViewModel tmpDeliveryDetailViewModel = new DeliveryDetailViewModel
                        {
                            SelectedObject = delivery
                        };
                        tmpDetailView = new DeliveryDetailView();
                        // The bindings finish before the view is placed in the right frame, so the
                        // frame never shows an unbound detail view.
                        await tmpDetailView.UpdateBindings(tmpDeliveryDetailViewModel);

                        Frame tmpFrame = tmpMaster.GetRightFrame();
                        if (tmpFrame != null)
                        {
                            tmpFrame.Content = tmpDetailView;
                        }
                    }
                    else
                    {
                        DeliveryDetailViewModel tmpDetailViewModel = new DeliveryDetailViewModel
                        {
                            SelectedObject = delivery
                        };
                        tmpDetailView = new DeliveryDetailView();
                        await tmpDetailView.UpdateBindings(tmpDetailViewModel);

                        // On phones the detail view is wrapped in a new page and pushed onto this
                        // view's navigation stack.
                        await Navigation.PushAsync(new ContentPage { Content = tmpDetailView });
                    }
                    #endregion
                }
            }
            else
            {
                //On tablet we need to clean the detail screen.
                if (AltelorApplication.DeviceIdiom == TargetIdiom.Tablet || AltelorApplication.DeviceIdiom == TargetIdiom.Desktop)
                {
                    Frame tmpFrame = AltelorApplication.MasterPage.GetRightFrame();
                    if (tmpFrame != null)
                    {
                        tmpFrame.Content = null;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when CompareExchange changes the flag from 0 to 1. A call made while another
        /// refresh runs returns at once without waiting.
        /// </summary>
        private async Task RefreshList()
        {
            // Skip if a refresh is already running.
            if (Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
            {
                // The finally block resets the flag even if a step throws. Without it, every later
                // refresh would be skipped.
                try
                {
                    // Process any pending transactions.
                    await TransactionQueueHelper.ExecuteQueueAsync();

                    //Download changes
                    await DeliveryHelper.DownloadAsync(true, loadingIndicator: true);

                    // Passes the current selection as the key, so the same delivery stays selected
                    // after the reload on tablet and desktop.
                    await SearchList(string.Empty, ViewModel.SelectedObject);
                }
                finally
                {
                    // Clear state.
                    refreshListLock = 0;
                }
            }
        }
    }
}
