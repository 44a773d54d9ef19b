/*
 * Lists transaction queues in a view that a host page embeds through IListView. The constructor
 * binds a TransactionQueueListViewModel that carries this view's Navigation. PopulateToolbarItems
 * must then be called with the host page, which it titles and stores before adding Execute and
 * Filter buttons. Both buttons end by calling SearchList, which reloads the view model's items and
 * shows the no-data panel when none come back.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.Core.Functions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views.TransactionQueue
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionQueueListView : StackLayout, IListView
    {
        public TransactionQueueListView()
        {
            InitializeComponent();
            BindingContext = new ViewModel.TransactionQueueListViewModel {CurrentNavigation = this.Navigation};
        }

        public event EventHandler<DataEventArgs<object>> OnSelected;

        public ViewModel.TransactionQueueListViewModel ViewModel => BindingContext as ViewModel.TransactionQueueListViewModel;
        object IListView.BindingContext => this.BindingContext;

        public Page Page { get; set; }
        public View View => this;
        public bool Initialized { get; set; }

        public string PageTitle => "Transaction Queues";

        public void PopulateToolbarItems(Page page)
        {
            page.Title = PageTitle;
            Page = page;

            var toolBarItems = page.ToolbarItems;
            var btnSubmit = new ToolbarItem("Execute", ViewHelper.GetButtonPath("Submit"), () => { }, ToolbarItemOrder.Primary);
            btnSubmit.Clicked += async (sender, e) =>
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Re-submitting queue...", AltelorApplication.DefaultMaskType);
                await TransactionQueueHelper.ExecuteQueueAsync();
                // Reloads after execution so the list shows the queue's new state; empty text and
                // a null key are enough because SearchList ignores both.
                await SearchList(string.Empty, null);
            };
            toolBarItems.Add(btnSubmit);

            var btnFilter = new ToolbarItem("Filter", ViewHelper.GetButtonPath("Filter"), () => { }, ToolbarItemOrder.Primary);
            btnFilter.Clicked += async (sender, e) =>
            {
                var opt = await page.DisplayActionSheet("Filter Options", "Cancel", null, Enum.GetNames(typeof(TransactionQueueFilter)));
                // opt is null when the sheet is dismissed, and TryParse rejects text that is not a
                // filter name; in either case the filter stays as it was and nothing reloads.
                if (opt != null && Enum.TryParse(opt, out TransactionQueueFilter filter))
                {
                    ViewModel.Filter = filter;
                    await SearchList(string.Empty, null);
                }
            };
            toolBarItems.Add(btnFilter);
        }

        public async Task SearchList(string searchText, Core.DataTransferObjects.IKey key)
        {
            // Every call reloads the whole list under the view model's current Filter.
            await ViewModel.ExecuteLoadItemsCommand();
            // With 0 queues StkNoData becomes visible; with 3 it is hidden.
            this.StkNoData.IsVisible = ViewModel.TransactionQueues.Count == 0;
        }

        public async Task OnAppearing()
        {
        }

        public void RaiseSelectedItemChangedEvent()
        {
        }
    }
}
