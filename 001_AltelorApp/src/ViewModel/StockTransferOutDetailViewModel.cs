using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Views.StockTransferOuts;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the stock transfer out shown on the picking detail view and its lines, and starts
    /// picking it.
    /// </summary>
    public class StockTransferOutDetailViewModel : BaseViewModel
    {
        private ObservableCollection<StockTransferOutLine> stockTransferOutLines = new ObservableCollection<StockTransferOutLine>();

        public StockTransferOutDetailViewModel()
        {
            this.Title = "Stock Transfer Picking";
        }

        public StockTransferOut SelectedStockTransferOut
        {
            get { return this.SelectedObject as StockTransferOut; }
            set { this.SelectedObject = value; }
        }

        public ObservableCollection<StockTransferOutLine> StockTransferOutLines
        {
            get { return this.stockTransferOutLines; }
            set
            {
                this.stockTransferOutLines = value;
                this.OnPropertyChanged(nameof(StockTransferOutLines));
            }
        }

        /// <summary>
        /// Claims the transfer locally for the logged user, marks it as picking and opens its first
        /// unpicked line.
        /// </summary>
        public async Task ExecuteStartPickingCommand()
        {
            var stockTransferOut = this.SelectedStockTransferOut;
            if (stockTransferOut != null)
            {
                stockTransferOut.PickerOid = AltelorApplication.LoggedUser.Oid;
                stockTransferOut.PickingStatus = PickingStatus.Picking;
                await StockTransferOutHelper.InsertOrReplaceAsync(stockTransferOut);

                await this.ShowLineAsync(this.StockTransferOutLines.FirstOrDefault(l => !l.EachQuantityPicked.HasValue));
            }
        }

        /// <summary>
        /// Opens the picking view of the given line; a null line opens nothing.
        /// </summary>
        public async Task ShowLineAsync(StockTransferOutLine line)
        {
            if (line != null)
            {
                line.StockTransferOut = this.SelectedStockTransferOut;
                var view = new StockTransferOutLineDetailView();
                await view.UpdateBindings(new StockTransferOutLineDetailViewModel { CurrentNavigation = this.CurrentNavigation, SelectedObject = line });
                await this.CurrentNavigation.PushAsync(view);
            }
        }
    }
}
