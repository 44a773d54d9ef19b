/*
 * Holds the deliveries for the list screen and reloads them from DeliveryHelper for the logged
 * user's key.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the open and in-progress delivery runs assigned to the logged user.
    /// </summary>
    public class DeliveryListViewModel : BaseViewModel
    {
        private ObservableCollection<Delivery> deliveries = new ObservableCollection<Delivery>();

        public DeliveryListViewModel()
        {
            this.Title = "Deliveries";
        }

        public ObservableCollection<Delivery> Deliveries
        {
            get { return this.deliveries; }
            set
            {
                this.deliveries = value;
                this.OnPropertyChanged(nameof(Deliveries));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // Requires AltelorApplication.LoggedUser to be set before loading.
            var list = await DeliveryHelper.GetDeliveriesAsync(AltelorApplication.LoggedUser.Oid);
            // Replacing the whole collection raises one Deliveries change instead of one per item.
            this.Deliveries = new ObservableCollection<Delivery>(list);
        }
    }
}
