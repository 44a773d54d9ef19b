/*
 * Backs the picking detail screen for a sale shipment held in the shared SelectedObject.
 * ExecuteStartPickingCommand stores the claim locally, then opens the first unpicked line from the
 * shipment's own Lines. ExecuteShowRelatedCardCommand hands the shipment's customer to CardOption.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Views.SaleShipmentPicking;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the shipment shown on the picking detail view and its lines, and starts picking it.
    /// </summary>
    public class SaleShipmentPickingDetailViewModel : BaseViewModel
    {
        private ObservableCollection<SaleShipmentLine> saleShipmentLines = new ObservableCollection<SaleShipmentLine>();

        public SaleShipmentPickingDetailViewModel()
        {
            this.Title = "Sale Shipment Picking";
        }

        /// <summary>
        /// Reading gives null when SelectedObject is not a SaleShipment; writing replaces the
        /// shared SelectedObject.
        /// </summary>
        public SaleShipment SelectedSaleShipment
        {
            get { return this.SelectedObject as SaleShipment; }
            set { this.SelectedObject = value; }
        }

        public ObservableCollection<SaleShipmentLine> SaleShipmentLines
        {
            get { return this.saleShipmentLines; }
            set
            {
                this.saleShipmentLines = value;
                this.OnPropertyChanged(nameof(SaleShipmentLines));
            }
        }

        /// <summary>
        /// Claims the shipment locally for the logged user, marks it as picking and opens its first
        /// unpicked line.
        /// </summary>
        public async Task ExecuteStartPickingCommand()
        {
            var saleShipment = this.SelectedSaleShipment;
            if (saleShipment != null)
            {
                saleShipment.PickerOid = AltelorApplication.LoggedUser.Oid;
                saleShipment.Picker = AltelorApplication.LoggedUser;
                saleShipment.PickingStatus = PickingStatus.Picking;
                // Stored before navigation, so the shipment stays claimed and in Picking status
                // even when every line already has a picked quantity.
                await SaleShipmentHelper.InsertOrReplaceAsync(saleShipment);

                // Uses saleShipment.Lines rather than the bound SaleShipmentLines collection, and
                // a null Lines yields no line. A line with an EachQuantityPicked of 0 counts as
                // picked, since only a missing value matches.
                var line = saleShipment.Lines?.FirstOrDefault(l => !l.EachQuantityPicked.HasValue);
                if (line != null)
                {
                    // Links the line to the same shipment instance that was just updated.
                    line.SaleShipment = saleShipment;
                    var view = new SaleShipmentPickingLineDetailView();
                    await view.UpdateBindings(new SaleShipmentPickingLineDetailViewModel { CurrentNavigation = this.CurrentNavigation, SelectedObject = line });
                    await this.CurrentNavigation.PushAsync(view);
                }
            }
        }

        public async Task ExecuteShowRelatedCardCommand()
        {
            // A shipment without a customer passes -1 as the customer Oid: a null CustomerOid
            // gives -1, and a CustomerOid of 42 gives 42.
            await CardOption.ShowRelatedCard(this.SelectedSaleShipment.CustomerOid.GetValueOrDefault(-1), this.CurrentNavigation);
        }
    }
}
