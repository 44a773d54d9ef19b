/*
 * Backs the put-away detail screen; the receipt comes from the shared SelectedObject and its lines
 * from PurchaseReceiptLines. ExecuteStartPickingCommand writes the claim to local storage before
 * navigating, then opens the first line without a location in a PurchaseReceiptLineDetailView.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Views.PurchaseReceipts;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the purchase receipt shown on the put-away detail view and its lines, and starts
    /// putting it away.
    /// </summary>
    public class PurchaseReceiptDetailViewModel : BaseViewModel
    {
        private ObservableCollection<PurchaseReceiptLine> purchaseReceiptLines = new ObservableCollection<PurchaseReceiptLine>();

        public PurchaseReceiptDetailViewModel()
        {
            this.Title = "Purchase Receipt";
        }

        /// <summary>
        /// Reading gives null when SelectedObject is not a PurchaseReceipt; writing replaces the
        /// shared SelectedObject.
        /// </summary>
        public PurchaseReceipt SelectedPurchaseReceipt
        {
            get { return this.SelectedObject as PurchaseReceipt; }
            set { this.SelectedObject = value; }
        }

        public ObservableCollection<PurchaseReceiptLine> PurchaseReceiptLines
        {
            get { return this.purchaseReceiptLines; }
            set
            {
                this.purchaseReceiptLines = value;
                this.OnPropertyChanged(nameof(PurchaseReceiptLines));
            }
        }

        /// <summary>
        /// Claims the receipt locally for the logged user, marks put-away as started and opens its
        /// first line without a put-away location.
        /// </summary>
        public async Task ExecuteStartPickingCommand()
        {
            var purchaseReceipt = this.SelectedPurchaseReceipt;
            if (purchaseReceipt != null)
            {
                purchaseReceipt.PickerOid = AltelorApplication.LoggedUser.Oid;
                purchaseReceipt.Picker = AltelorApplication.LoggedUser;
                purchaseReceipt.PutAwayStatus = PutAwayStatus.Picking;
                // Saved before any navigation, so the claim and the Picking status are stored even
                // when no line is left to open.
                await PurchaseReceiptHelper.InsertOrReplaceAsync(purchaseReceipt);

                // Searches the bound PurchaseReceiptLines collection, not a list on the receipt,
                // so those lines must be loaded first; a line counts as placed once
                // PutAwayLocationOid has a value.
                var line = this.PurchaseReceiptLines.FirstOrDefault(l => !l.PutAwayLocationOid.HasValue);
                if (line != null)
                {
                    // Links the line to the same receipt instance that was just updated.
                    line.PurchaseReceipt = purchaseReceipt;
                    var view = new PurchaseReceiptLineDetailView();
                    // The line view model gets this screen's navigation, so the line page is
                    // pushed onto the same stack.
                    await view.UpdateBindings(new PurchaseReceiptLineDetailViewModel { CurrentNavigation = this.CurrentNavigation, SelectedObject = line });
                    await this.CurrentNavigation.PushAsync(view);
                }
            }
        }
    }
}
