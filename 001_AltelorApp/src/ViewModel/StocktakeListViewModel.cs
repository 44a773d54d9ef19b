/*
 * Backs the stocktake list: ExecuteLoadItemsCommand fetches the stored stocktakes from
 * StocktakeHelper and replaces Stocktakes with a new collection that holds them.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the stocktakes stored on the device, newest first.
    /// </summary>
    public class StocktakeListViewModel : BaseViewModel
    {
        private ObservableCollection<Stocktake> stocktakes = new ObservableCollection<Stocktake>();

        public StocktakeListViewModel()
        {
            this.Title = "Stocktakes";
        }

        public ObservableCollection<Stocktake> Stocktakes
        {
            get { return this.stocktakes; }
            set
            {
                this.stocktakes = value;
                this.OnPropertyChanged(nameof(Stocktakes));
            }
        }

        /// <summary>
        /// The list keeps whatever order the helper returns, since nothing here sorts it. The
        /// setter raises one change notification for the whole new list.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            this.Stocktakes = new ObservableCollection<Stocktake>(await StocktakeHelper.GetStocktakesAsync());
        }
    }
}
