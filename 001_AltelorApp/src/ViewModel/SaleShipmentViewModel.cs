/*
 * Keeps the state for picking a sale shipment: the shipment list, the lines of the chosen
 * shipment, the selected line, and the flags the views bind to. Views call the commands, and the
 * results go back to them through MessagingCenter messages ("SaleShipmentLoaded",
 * "MarkAsItemPicked", "SaleShipmentSaved", "SaleShipmentLineSaved", "PageRefersh"), so subscribers
 * must use these exact strings. The expected order is load, pick a shipment with its lines loaded,
 * start picking, mark each line, then finalise. Each step writes through the helpers first and
 * then updates the in-memory lists. Saved items are swapped into the collections at their old
 * index, so the bound lists keep their order.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.Enumerations;
using Altelor.Core.Portable.Enumerations;
using Altelor.Core.DataTransferObjects.App;
using Altelor.App.BusinessLogic;
using Xamarin.Forms;
using Altelor.App.Views.SaleShipmentPicking;

namespace Altelor.App.ViewModel
{
    public class SaleShipmentViewModel : BaseViewModel
    {
        #region Fields
        private Command bindCustomerDetailCommand;
        private SaleShipment editSaleShipment;
        private SaleShipmentLine editSaleShipmentLine;
        private string filterText;
        private Command finaliseMarkAsItemPickedCommand;
        private Command finaliseShipmentCommand;
        private bool isItemPicked;
        private bool isMarkItemAsPickedVisible;
        private bool isStartPicking;
        private Command loadItemsCommand;
        private Command markAsItemPickedCommand;
        /// <summary>
        /// Starts as an empty collection, so the Count checks in the commands work before any load
        /// has assigned it.
        /// </summary>
        private ObservableCollection<SaleShipmentLine> saleShipmentLines = new ObservableCollection<SaleShipmentLine>();
        /// <summary>
        /// Starts empty, so the first load sees Count 0 and fetches from the helper; any later load
        /// filters this cached list instead.
        /// </summary>
        private ObservableCollection<SaleShipment> saleShipments = new ObservableCollection<SaleShipment>();
        private Command saveSaleShipmentCommand;
        private Command saveSaleShipmentLineCommand;
        /// <summary>
        /// Starts as an empty string, so the search step in the load is skipped until the user
        /// types something.
        /// </summary>
        private string searchText = string.Empty;
        private SaleShipmentLine selectedSaleShipmentLine;
        private Command showRelatedCardCommand;
        private Command startPickingCommand;
        #endregion Fields
        #region Constructors
        public SaleShipmentViewModel()
        {
            this.Title = "Sale Shipment";
        }
        #endregion Constructors
        #region Properties
        public Command BindCustomerDetailCommand
        {
            // The only command that takes a parameter; the view's command parameter reaches the
            // handler as a plain object.
            get { return bindCustomerDetailCommand ?? (bindCustomerDetailCommand = new Command(async saleShipment => await ExecuteBindCustomerDetailCommand(saleShipment))); }
        }

        public SaleShipment EditSaleShipment
        {
            get { return editSaleShipment; }
            set
            {
                editSaleShipment = value;
                base.OnPropertyChanged("EditSaleShipment");
            }
        }

        public SaleShipmentLine EditSaleShipmentLine
        {
            get { return editSaleShipmentLine; }
            set
            {
                editSaleShipmentLine = value;
                base.OnPropertyChanged("EditSaleShipmentLine");
            }
        }

        public string FilterText
        {
            get { return filterText; }
            set
            {
                filterText = value;
                base.OnPropertyChanged("FilterText");
            }
        }

        public Command FinaliseMarkAsItemPickedCommand
        {
            get { return finaliseMarkAsItemPickedCommand ?? (finaliseMarkAsItemPickedCommand = new Command(async () => await this.ExecuteFinaliseMarkAsItemPickedCommand())); }
        }

        public Command FinaliseShipmentCommand
        {
            get { return finaliseShipmentCommand ?? (finaliseShipmentCommand = new Command(async () => await this.ExecuteFinaliseShipmentCommand())); }
        }

        public bool IsItemPicked
        {
            get { return isItemPicked; }
            set
            {
                isItemPicked = value;
                base.OnPropertyChanged("IsItemPicked");
            }
        }

        public bool IsMarkItemAsPickedVisible
        {
            get { return isMarkItemAsPickedVisible; }
            set
            {
                isMarkItemAsPickedVisible = value;
                base.OnPropertyChanged("IsMarkItemAsPickedVisible");
            }
        }

        public bool IsStartPicking
        {
            get { return isStartPicking; }
            set
            {
                isStartPicking = value;
                base.OnPropertyChanged("IsStartPicking");
            }
        }

        public Command LoadItemsCommand
        {
            get { return loadItemsCommand ?? (loadItemsCommand = new Command(async () => await this.ExecuteLoadItemsCommand())); }
        }

        public Command MarkAsItemPickedCommand
        {
            get { return markAsItemPickedCommand ?? (markAsItemPickedCommand = new Command(async () => await this.ExecuteMarkAsItemPickedCommand())); }
        }

        public ObservableCollection<SaleShipmentLine> SaleShipmentLines
        {
            get { return saleShipmentLines; }
            set
            {
                saleShipmentLines = value;
                base.OnPropertyChanged("SaleShipmentLines");
            }
        }

        public ObservableCollection<SaleShipment> SaleShipments
        {
            get { return saleShipments; }
            set
            {
                saleShipments = value;
                base.OnPropertyChanged("SaleShipments");
            }
        }

        public Command SaveSaleShipmentCommand
        {
            get { return saveSaleShipmentCommand ?? (saveSaleShipmentCommand = new Command(async () => await this.ExecuteSaveSaleShipmentCommand())); }
        }

        public Command SaveSaleShipmentLineCommand
        {
            get { return saveSaleShipmentLineCommand ?? (saveSaleShipmentLineCommand = new Command(async () => await this.ExecuteSaveSaleShipmentLineCommand())); }
        }

        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                base.OnPropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Stored in the base class SelectedObject; the as-cast gives null when that object is not
        /// a SaleShipment.
        /// </summary>
        public SaleShipment SelectedSaleShipment
        {
            get { return SelectedObject as SaleShipment; }
            set { SelectedObject = value; }
        }

        public SaleShipmentLine SelectedSaleShipmentLine
        {
            get { return selectedSaleShipmentLine; }
            set
            {
                selectedSaleShipmentLine = value;
                base.OnPropertyChanged("SelectedSaleShipmentLine");
            }
        }

        public Command ShowRelatedCardCommand
        {
            get { return showRelatedCardCommand ?? (showRelatedCardCommand = new Command(async () => await this.ExecuteShowRelatedCardCommand())); }
        }

        public Command StartPickingCommand
        {
            get { return startPickingCommand ?? (startPickingCommand = new Command(async () => await this.ExecuteStartPickingCommand())); }
        }
        #endregion Properties
        #region Override Methods
        /// <summary>
        /// Empty override: lines are not loaded here, so SaleShipmentLines holds whatever was last
        /// assigned to it.
        /// </summary>
        public override async Task LoadChildItems()
        {
        }
        #endregion Override Methods
        #region Methods
        private async Task ExecuteBindCustomerDetailCommand(object detailSaleShipment)
        {
            // A parameter that is not a SaleShipment makes the whole method do nothing, and no
            // message is sent.
            SaleShipment saleShipment = detailSaleShipment as SaleShipment;
            if (saleShipment != null)
            {
                // A customer with no Oid is looked up as -1. The call passing true is tried first,
                // and phone and fax come from its first result.
                ObservableCollection<Person> deliveryLocations = new ObservableCollection<Person>(await PersonHelper.GetDeliveryCardPerson(saleShipment.CustomerOid.GetValueOrDefault(-1), true));

                if (deliveryLocations.Count > 0)
                {
                    saleShipment.CustomerPhone = deliveryLocations.FirstOrDefault()?.Phone;
                    saleShipment.CustomerFax = deliveryLocations.FirstOrDefault()?.Fax;
                }
                else
                {
                    // The call passing false is tried only when the first lookup returns nobody.
                    // If it also returns nobody, phone and fax keep their earlier values.
                    var defaultBillingStreet = new ObservableCollection<Person>(await PersonHelper.GetDeliveryCardPerson(saleShipment.CustomerOid.GetValueOrDefault(-1), false));

                    if (defaultBillingStreet.Count > 0)
                    {
                        saleShipment.CustomerPhone = defaultBillingStreet.FirstOrDefault()?.Phone;
                        saleShipment.CustomerFax = defaultBillingStreet.FirstOrDefault()?.Fax;
                    }
                }

                ObservableCollection<Address> deliveryAddress = new ObservableCollection<Address>(await AddressHelper.GetDeliveryCardAddress(saleShipment.CustomerOid.GetValueOrDefault(-1)));
                // With no delivery address, the street fields stay as they were, but the refresh
                // message is still sent. It carries the original parameter object, which is the
                // same instance as saleShipment.
                if (deliveryAddress.Count == 0)
                {
                    MessagingCenter.Send(this, "PageRefersh", detailSaleShipment);
                    return;
                }
                else
                {
                    // Every address field comes from the first address returned, so the fields in
                    // the message always belong to one record.
                    saleShipment.CustomerAddressStreet1 = deliveryAddress.FirstOrDefault()?.Street1;
                    saleShipment.CustomerAddressStreet2 = deliveryAddress.FirstOrDefault()?.Street2;
                    saleShipment.CustomerAddressStreet3 = deliveryAddress.FirstOrDefault()?.Street3;
                    saleShipment.CustomerAddressStreet4 = deliveryAddress.FirstOrDefault()?.Street4;
                    saleShipment.CustomerAddressSuburb = deliveryAddress.FirstOrDefault()?.Suburb;
                    saleShipment.CustomerAddressState = deliveryAddress.FirstOrDefault()?.State;
                    saleShipment.CustomerAddressPostCode = deliveryAddress.FirstOrDefault()?.PostCode;
                    MessagingCenter.Send(this, "PageRefersh", saleShipment);
                    return;
                }
            }
        }

        private async Task ExecuteFinaliseMarkAsItemPickedCommand()
        {
            // Marks the shipment finished in memory only; the shipment itself is not written back
            // here, only its selected line.
            if (SelectedSaleShipment != null)
            {
                SelectedSaleShipment.PickingStatus = PickingStatus.Picked;
                // Sets the picked quantity to the shipped unit quantity. For example, a line with
                // UnitQuantityShipped 12 is recorded as 12 picked, whatever was scanned.
                SelectedSaleShipmentLine.EachQuantityPicked = SelectedSaleShipmentLine.UnitQuantityShipped;
                // The line is stored before the EndSaleShipmentPicking entry is queued, so the
                // queued entry is written after the line. It carries only the shipment Oid and an
                // empty payload.
                await SaleShipmentLineHelper.InsertOrReplaceAsync(SelectedSaleShipmentLine);
                await TransactionQueueHelper.Enqueue(TransactionQueueItemType.EndSaleShipmentPicking, this.SelectedSaleShipment.Oid, string.Empty);

                await CurrentNavigation.PopAsync(true);
            }
        }

        private async Task ExecuteFinaliseShipmentCommand()
        {
                // Sends the same "MarkAsItemPicked" true message that follows the last unpicked
                // line, so subscribers handle both cases the same way.
                MessagingCenter.Send(this, "MarkAsItemPicked", true);        
        }

        private async Task ExecuteLoadItemsCommand()
        {
            // Skips the load while one is running, so repeated taps cannot overlap.
            if (base.IsBusy)
            {
                return;
            }
            base.IsBusy = true;
            List<SaleShipment> listItems = new List<SaleShipment>();
            try
            {
                if (this.SaleShipments.Count == 0)
                {
                    // The fetch always asks for the Unassigned filter with the current search text and
                    // user Oid. It only runs when the cache is empty; FilterText is applied below to
                    // whatever was fetched.
                    List<SaleShipment> sl = await SaleShipmentHelper.GetSaleShipmentsAsync(SaleShipmentPickingFilter.Unassigned, SearchText, AltelorApplication.LoggedUser.Oid);
                    SaleShipments = new ObservableCollection<SaleShipment>(sl);
                }
            }
            catch
            {
                base.IsBusy = false;
                throw;
            }
            // An empty or null FilterText keeps every cached shipment. A value other than the two
            // known strings leaves listItems empty, so nothing is listed.
            if (string.IsNullOrEmpty(FilterText))
            {
                listItems = SaleShipments.ToList();
            }
            else if (FilterText == "Unassigned")
            {
                // PickerOid 0 counts as no picker assigned.
                listItems = SaleShipments.Where(s => s.PickerOid == 0).ToList();
            }
            else if (FilterText == "Assigned to me")
            {
                listItems = SaleShipments.Where(s => s.PickerOid == AltelorApplication.LoggedUser.Oid).ToList();
            }
            if (!string.IsNullOrEmpty(SearchText))
            {
                // Matches on the transaction number as text, anywhere in it. For example, search
                // "12" keeps 1012 and 3120 but drops 1021.
                listItems = listItems.Where(s => s.TransactionNumber.ToString().Contains(SearchText.ToLower())).ToList();
            }
            // The first match becomes the selection, or null when nothing matched. The filtered
            // list goes only to the message; SaleShipments stays the full cache.
            SelectedSaleShipment = (listItems.Count > 0) ? listItems.FirstOrDefault() : null;
            base.IsBusy = false;
            MessagingCenter.Send(this, "SaleShipmentLoaded", listItems);
        }

        private async Task ExecuteMarkAsItemPickedCommand()
        {
            if (SelectedSaleShipmentLine != null)
            {
                // The quantity is chosen in this order: the manual scanned count, then the scanned
                // count, then 0. For example, manual null and scanned 4 gives 4; both null gives
                // 0.
                var pickedQuantity = SelectedSaleShipmentLine.ManualEachQuantityScanned.HasValue ? SelectedSaleShipmentLine.ManualEachQuantityScanned.Value : (SelectedSaleShipmentLine.EachQuantityScanned.HasValue ? SelectedSaleShipmentLine.EachQuantityScanned.Value : 0);
                SelectedSaleShipmentLine.EachQuantityPicked = pickedQuantity;
                // The line is stored first, because the reload just below reads lines back from
                // the helper and must see this line as picked.
                await SaleShipmentLineHelper.InsertOrReplaceAsync(SelectedSaleShipmentLine);

                List<SaleShipmentLine> saleShipmentLines = await SaleShipmentHelper.GetSaleShipmentLinesAsync(SelectedSaleShipment);
                SaleShipmentLines = new ObservableCollection<SaleShipmentLine>(saleShipmentLines);
                // A line still counts as unpicked while EachQuantityPicked is null. A line picked
                // with quantity 0 is therefore treated as done.
                var items = SaleShipmentLines.Where(l => l.SaleShipmentOid == SelectedSaleShipment.Oid && !l.EachQuantityPicked.HasValue).ToList();
                if (items.Count > 0)
                {
                    UserDialogs.Instance.HideLoading();
                    // Shows the number of the line about to be picked. For example, 5 lines with 2
                    // still unpicked gives 5 - (2 - 1) = 4, so the text reads "4 of 5".
                    UserDialogs.Instance.ShowLoading("Loading next line..." + (SaleShipmentLines.Count - (items.Count -1)) + " of " + SaleShipmentLines.Count, AltelorApplication.DefaultMaskType);
                    SelectedSaleShipmentLine = items[0];
                    // The first unpicked line becomes the selected line, and false tells the view
                    // that more lines remain.
                    MessagingCenter.Send(this, "MarkAsItemPicked", false);
                    UserDialogs.Instance.HideLoading();
                }
                else
                {
                    // No unpicked lines remain, so true signals that the last line was just
                    // picked.
                    MessagingCenter.Send(this, "MarkAsItemPicked", true);
                }
            }
        }

        private async Task ExecuteSaveSaleShipmentCommand()
        {
            // Writes the edited copy first, then puts it into the list in place of the item with
            // the same Oid.
            await SaleShipmentHelper.InsertOrReplaceAsync(EditSaleShipment);
            // The selection is set to EditSaleShipment, which replaces the list's existing
            // instance below.
            SelectedSaleShipment = EditSaleShipment;
            SaleShipment originalItem = SaleShipments.FirstOrDefault(l => l.Oid == EditSaleShipment.Oid);
            int position = SaleShipments.IndexOf(originalItem);
            SaleShipments.Remove(originalItem);
            // An Oid not found in the list gives index -1; the edited shipment is then inserted at
            // the top, and Remove(null) leaves the list unchanged.
            position = position > -1 ? position : 0;
            SaleShipments.Insert(position, EditSaleShipment);
            MessagingCenter.Send(this, "SaleShipmentSaved", EditSaleShipment);
            await CurrentNavigation.PopAsync(true);
        }

        private async Task ExecuteSaveSaleShipmentLineCommand()
        {
            // ProductOid 0 means no product was chosen, so the line is refused with an alert and
            // nothing is saved.
            if (EditSaleShipmentLine.ProductOid != 0)
            {
                await SaleShipmentLineHelper.InsertOrReplaceAsync(EditSaleShipmentLine);
                SelectedSaleShipmentLine = EditSaleShipmentLine;
                SaleShipmentLine originalItem = SaleShipmentLines.FirstOrDefault(l => l.Oid == EditSaleShipmentLine.Oid);
                int position = SaleShipmentLines.IndexOf(originalItem);
                SaleShipmentLines.Remove(originalItem);
                position = position > -1 ? position : 0;
                SaleShipmentLines.Insert(position, EditSaleShipmentLine);

                // The shipment totals are recomputed from every line now in SaleShipmentLines, so
                // they are only as complete as the loaded list. For example, lines taxed 1.5 and
                // 2.5 give TaxValueShipped 4.
                SelectedSaleShipment.TaxValueShipped = SaleShipmentLines.Sum(l => l.TaxValueShipped);
                SelectedSaleShipment.ValueIncTaxShipped = SaleShipmentLines.Sum(l => l.ValueIncTaxShipped);
  
                // The shipment is saved after its totals change and is swapped into the list at
                // its old index, or at the top when it is not found. Both messages follow, so line
                // and shipment views refresh together.
                await SaleShipmentHelper.InsertOrReplaceAsync(SelectedSaleShipment);
                SaleShipment originalTransaction = SaleShipments.FirstOrDefault(l => l.Oid == SelectedSaleShipment.Oid);
                int position2 = SaleShipments.IndexOf(originalTransaction);
                SaleShipments.Remove(originalTransaction);
                position2 = position2 > -1 ? position2 : 0;
                SaleShipments.Insert(position2, SelectedSaleShipment);
                MessagingCenter.Send(this, "SaleShipmentLineSaved", EditSaleShipmentLine);
                MessagingCenter.Send(this, "SaleShipmentSaved", SelectedSaleShipment);
                await CurrentNavigation.PopAsync(true);
            }
            else
            {
                UserDialogs.Instance.Alert("Product is Required", null, null);
            }
        }

        private async Task ExecuteShowRelatedCardCommand()
        {
            // A shipment with no customer passes -1 to the card lookup.
            await CardOption.ShowRelatedCard(SelectedSaleShipment.CustomerOid.GetValueOrDefault(-1), CurrentNavigation);
        }

        private async Task ExecuteStartPickingCommand()
        {
            if (SelectedSaleShipment != null)
            {
                // IsStartPicking is set before the line check, so it stays true even when the
                // alert below stops the start.
                IsStartPicking = true;
                // Relies on SaleShipmentLines already holding this shipment's lines; this method
                // does not load them.
                if (SaleShipmentLines.Count > 0)
                {
                    // Claims the shipment for the logged-in user and marks it in progress. A later
                    // load with the "Assigned to me" filter then includes it.
                    SelectedSaleShipment.PickerOid = AltelorApplication.LoggedUser.Oid;
                    SelectedSaleShipment.PickingStatus = PickingStatus.Picking;
                    SelectedSaleShipment.Picker = AltelorApplication.LoggedUser;
                    // The mark-as-picked control starts hidden on the line view that is pushed
                    // below.
                    IsMarkItemAsPickedVisible = false;
                    await SaleShipmentHelper.InsertOrReplaceAsync(SelectedSaleShipment);

                    SaleShipment originalTransaction = SaleShipments.FirstOrDefault(l => l.Oid == SelectedSaleShipment.Oid);
                    int position2 = SaleShipments.IndexOf(originalTransaction);
                    SaleShipments.Remove(originalTransaction);
                    position2 = position2 > -1 ? position2 : 0;
                    SaleShipments.Insert(position2, SelectedSaleShipment);
                    // Subscribers are told about the save before the line view is pushed, so the
                    // list is already up to date when the user returns.
                    MessagingCenter.Send(this, "SaleShipmentSaved", SelectedSaleShipment);

                    SaleShipmentPickingLineDetailView saleShipTransactionDetailView = new SaleShipmentPickingLineDetailView();
                    await CurrentNavigation.PushAsync(saleShipTransactionDetailView, true);
                }
                else
                {
                    UserDialogs.Instance.Alert("Can't start picking process without lines.", null, null);
                }
            }
        }
        #endregion Methods
    }
}
