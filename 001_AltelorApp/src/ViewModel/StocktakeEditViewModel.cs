/*
 * Backs the stocktake counting screen. The stocktake comes from the shared selection, and the
 * display rows of its lines live in a collection that is replaced as a whole through its setter.
 */
using System.Collections.ObjectModel;
using Altelor.App.Views.Stocktakes;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the stocktake being counted and the display rows of its lines.
    /// </summary>
    public class StocktakeEditViewModel : BaseViewModel
    {
        private ObservableCollection<StocktakeLineDisplay> stocktakeLines = new ObservableCollection<StocktakeLineDisplay>();

        public StocktakeEditViewModel()
        {
            this.Title = "Stocktake";
        }

        /// <summary>
        /// Null when nothing is selected or the selection is not a Stocktake.
        /// </summary>
        public Stocktake Stocktake
        {
            get { return this.SelectedObject as Stocktake; }
        }

        public ObservableCollection<StocktakeLineDisplay> StocktakeLines
        {
            get { return this.stocktakeLines; }
            set
            {
                this.stocktakeLines = value;
                this.OnPropertyChanged(nameof(StocktakeLines));
            }
        }
    }
}
