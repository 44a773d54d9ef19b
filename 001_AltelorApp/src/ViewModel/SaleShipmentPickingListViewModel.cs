/*
 * Loads the logged user's local sale shipments for picking. Filter and SearchText hold the user's
 * choice, and ExecuteLoadItemsCommand passes both, with the user's Oid, to SaleShipmentHelper and
 * then swaps in a new SaleShipments collection. Filter starts at All and SearchText starts empty,
 * so a load before any input passes All and an empty search string.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Enumerations;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the local sale shipments to pick by filter and search text.
    /// </summary>
    public class SaleShipmentPickingListViewModel : BaseViewModel
    {
        private SaleShipmentPickingFilter filter;
        private string searchText = string.Empty;
        private ObservableCollection<SaleShipment> saleShipments = new ObservableCollection<SaleShipment>();

        public SaleShipmentPickingListViewModel()
        {
            this.Title = "Sale Shipment Picking";
            this.Filter = SaleShipmentPickingFilter.All;
        }

        public SaleShipmentPickingFilter Filter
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

        public ObservableCollection<SaleShipment> SaleShipments
        {
            get { return this.saleShipments; }
            set
            {
                this.saleShipments = value;
                this.OnPropertyChanged(nameof(SaleShipments));
            }
        }

        /// <summary>
        /// AltelorApplication.LoggedUser must be set before this runs. The result goes into a new
        /// collection through the setter, so bindings see one property change rather than one
        /// change per item.
        /// </summary>
        public async Task ExecuteLoadItemsCommand()
        {
            var list = await SaleShipmentHelper.GetSaleShipmentsAsync(this.Filter, this.SearchText, AltelorApplication.LoggedUser.Oid);
            this.SaleShipments = new ObservableCollection<SaleShipment>(list);
        }
    }
}
