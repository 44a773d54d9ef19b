/*
 * Backs a location picker. The view sets SearchText and, optionally, Site, then awaits
 * ExecuteLoadItemsCommand. That call asks LocationHelper for the matching locations and swaps in a
 * new Locations collection.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class LocationLookupViewModel : BaseViewModel
    {
        private string searchText = string.Empty;
        private ObservableCollection<Location> locations = new ObservableCollection<Location>();

        public LocationLookupViewModel()
        {
            this.Title = "Select Location";
        }

        /// <summary>
        /// Oid of the site the lookup is limited to; null lists every site's locations.
        /// </summary>
        public int? Site { get; set; }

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
                this.searchText = value;
                this.OnPropertyChanged(nameof(SearchText));
            }
        }

        /// <summary>
        /// Replaces the whole collection instead of refilling it, so the Locations setter raises
        /// one change notification and the bound list rebinds once.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            this.Locations = new ObservableCollection<Location>(await LocationHelper.GetLocationsAsync(this.SearchText, this.Site));
        }
    }
}
