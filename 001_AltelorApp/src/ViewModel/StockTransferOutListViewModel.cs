/*
 * Loads the logged user's local stock transfers out for picking and tracks the chosen one. Filter
 * and SearchText hold the user's choice, and ExecuteLoadItemsCommand passes them, with the user's
 * Oid, to StockTransferOutHelper and replaces StockTransferOuts with the result. The selection is
 * kept in the shared SelectedObject.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Enumerations;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the local stock transfers out to pick by filter and search text.
    /// </summary>
    public class StockTransferOutListViewModel : BaseViewModel
    {
        private StockTransferOutPickingFilter filter;
        /// <summary>
        /// Starts empty, so the first load passes an empty search string.
        /// </summary>
        private string searchText = string.Empty;
        private ObservableCollection<StockTransferOut> stockTransferOuts = new ObservableCollection<StockTransferOut>();

        public StockTransferOutListViewModel()
        {
            this.Title = "Stock Transfer Picking";
            // Set through the property, so a change notification is raised during construction.
            this.Filter = StockTransferOutPickingFilter.All;
        }

        public StockTransferOutPickingFilter Filter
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

        public ObservableCollection<StockTransferOut> StockTransferOuts
        {
            get { return this.stockTransferOuts; }
            set
            {
                this.stockTransferOuts = value;
                this.OnPropertyChanged(nameof(StockTransferOuts));
            }
        }

        /// <summary>
        /// Reads and writes SelectedObject, so a selection of another type reads back as null.
        /// </summary>
        public StockTransferOut SelectedStockTransferOut
        {
            get { return this.SelectedObject as StockTransferOut; }
            set { this.SelectedObject = value; }
        }

        /// <summary>
        /// LoggedUser must be set before this runs. The new collection replaces the old one as a
        /// whole.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            var list = await StockTransferOutHelper.GetStockTransferOutsAsync(this.Filter, this.SearchText, AltelorApplication.LoggedUser.Oid);
            this.StockTransferOuts = new ObservableCollection<StockTransferOut>(list);
        }
    }
}
