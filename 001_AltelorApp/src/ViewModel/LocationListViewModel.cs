/*
 * Holds the search text and the matching locations for the list screen. ExecuteLoadItemsCommand
 * queries LocationHelper with the current SearchText and replaces Locations with the result.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class LocationListViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts empty rather than null, so the first load passes an empty search.
        /// </summary>
        private string searchText = string.Empty;
        private ObservableCollection<Location> locations = new ObservableCollection<Location>();

        public LocationListViewModel()
        {
            this.Title = "Locations";
        }

        public ObservableCollection<Location> Locations
        {
            get
            {
                return this.locations;
            }
            set
            {
                this.locations = value;
                this.OnPropertyChanged(nameof(Locations));
            }
        }
        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                // Raises the change even when the value is unchanged, unlike SetField.
                this.searchText = value;
                this.OnPropertyChanged(nameof(SearchText));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // Each load builds a new collection, so the list rebinds once.
            this.Locations = new ObservableCollection<Location>(await LocationHelper.GetLocationsAsync(this.SearchText, null));
        }
    }
}
