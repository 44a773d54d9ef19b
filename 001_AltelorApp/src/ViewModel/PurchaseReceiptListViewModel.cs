/*
 * Keeps a filter, a search text and the resulting receipts; ExecuteLoadItemsCommand passes the
 * filter, the text and the logged user's Oid to PurchaseReceiptHelper and replaces the list.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Enumerations;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the local purchase receipts to put away by filter and search text.
    /// </summary>
    public class PurchaseReceiptListViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the enum's default value until one is assigned.
        /// </summary>
        private StockPutAwayFilter filter;
        private string searchText = string.Empty;
        private ObservableCollection<PurchaseReceipt> purchaseReceipts = new ObservableCollection<PurchaseReceipt>();

        public PurchaseReceiptListViewModel()
        {
            this.Title = "Stock Put Away";
        }

        public StockPutAwayFilter Filter
        {
            get { return this.filter; }
            set
            {
                this.filter = value;
                this.OnPropertyChanged(nameof(Filter));
            }
        }

        public string SearchText
        {
            get { return this.searchText; }
            set
            {
                this.searchText = value;
                this.OnPropertyChanged(nameof(SearchText));
            }
        }

        public ObservableCollection<PurchaseReceipt> PurchaseReceipts
        {
            get { return this.purchaseReceipts; }
            set
            {
                this.purchaseReceipts = value;
                this.OnPropertyChanged(nameof(PurchaseReceipts));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // Dereferences AltelorApplication.LoggedUser, so it must be set before loading, or a
            // NullReferenceException is thrown.
            var list = await PurchaseReceiptHelper.GetPurchaseReceiptsAsync(this.Filter, this.SearchText, AltelorApplication.LoggedUser.Oid);
            // Replaces the collection as a whole, so bindings get one change notification.
            this.PurchaseReceipts = new ObservableCollection<PurchaseReceipt>(list);
        }
    }
}
