using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Views.Deliveries;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the delivery run shown on the detail view and its lines, and starts the run.
    /// </summary>
    public class DeliveryDetailViewModel : BaseViewModel
    {
        private ObservableCollection<DeliveryLine> deliveryLines = new ObservableCollection<DeliveryLine>();

        public DeliveryDetailViewModel()
        {
            this.Title = "Delivery";
        }

        public Delivery Delivery
        {
            get { return this.SelectedObject as Delivery; }
            set { this.SelectedObject = value; }
        }

        public ObservableCollection<DeliveryLine> DeliveryLines
        {
            get { return this.deliveryLines; }
            set
            {
                this.deliveryLines = value;
                this.OnPropertyChanged(nameof(DeliveryLines));
            }
        }

        /// <summary>
        /// The list query reads only a few columns, so the whole stored row is loaded before the
        /// delivery is shown or saved again.
        /// </summary>
        public override async Task LoadChildItems()
        {
            if (this.Delivery != null)
            {
                var delivery = await DatabaseHelper.GetObjectByKey<Delivery>(DatabaseHelper.GetAsyncConnection(), this.Delivery.Oid);
                if (delivery != null)
                {
                    this.Delivery = delivery;
                }
            }
        }

        /// <summary>
        /// Marks the run in progress locally and opens its first undelivered line.
        /// </summary>
        public async Task ExecuteStartDeliveryCommand()
        {
            var delivery = this.Delivery;
            if (delivery != null)
            {
                delivery.Status = "InProgress";
                await DatabaseHelper.GetAsyncConnection().UpdateAsync(delivery);

                var line = this.DeliveryLines.FirstOrDefault(l => !l.IsDelivered);
                if (line != null)
                {
                    line.Delivery = delivery;
                    var view = new DeliveryLineDetailView();
                    await view.UpdateBindings(new DeliveryLineDetailViewModel { CurrentNavigation = this.CurrentNavigation, SelectedObject = line });
                    await this.CurrentNavigation.PushAsync(view);
                }
            }
        }
    }
}
