/*
 * Backs the read-only view of a submitted stocktake. The stocktake comes from the shared selection
 * and its clear mode is read through it, while the line rows are a separate collection that the
 * view fills.
 */
using System.Collections.ObjectModel;
using Altelor.App.Views.Stocktakes;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds a submitted stocktake, its clear mode and the display rows of its lines (read-only).
    /// </summary>
    public class StocktakeDetailViewModel : BaseViewModel
    {
        private ObservableCollection<StocktakeLineDisplay> stocktakeLines = new ObservableCollection<StocktakeLineDisplay>();

        public StocktakeDetailViewModel()
        {
            this.Title = "Stocktake";
        }

        public Stocktake Stocktake
        {
            get { return this.SelectedObject as Stocktake; }
        }

        /// <summary>
        /// Null when no stocktake is selected. The value is computed on each read and raises no
        /// change notification of its own.
        /// </summary>
        public ClearStockMode? ClearStockMode
        {
            get { return this.Stocktake?.ClearStockMode; }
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
