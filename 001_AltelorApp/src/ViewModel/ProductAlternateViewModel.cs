/*
 * Lists the alternate product IDs of the selected product: the lazily created command calls
 * AlternateProductIdHelper with SelectedProduct and swaps in a new AlternateProductIDs collection.
 * That swap raises a change notification so the bound list refreshes. SelectedAlternateProductId
 * is a typed view of the base view model's SelectedObject and yields null for any other type.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class ProductAlternateViewModel : BaseViewModel
    {
        private Command loadItemsCommand;
        private Product selectedProduct;
        private ObservableCollection<AlternateProductID> alternateproductids = new ObservableCollection<AlternateProductID>();

        public ProductAlternateViewModel()
        {
            this.Title = "Alternate Product ID";
        }

        public ObservableCollection<AlternateProductID> AlternateProductIDs
        {
            get
            {
                return this.alternateproductids;
            }
            set
            {
                this.alternateproductids = value;
                this.OnPropertyChanged(nameof(AlternateProductIDs));
            }
        }
        public Command LoadItemsCommand
        {
            get
            {
                // Created once on first read; later reads return the same Command.
                return this.loadItemsCommand ?? (this.loadItemsCommand = new Command(async () => await this.ExecuteLoadItemsCommand()));
            }
        }
        public AlternateProductID SelectedAlternateProductId
        {
            get
            {
                return this.SelectedObject as AlternateProductID;
            }
            set
            {
                this.SelectedObject = value;
            }
        }
        public Product SelectedProduct
        {
            get
            {
                return this.selectedProduct;
            }
            set
            {
                this.selectedProduct = value;
                this.OnPropertyChanged(nameof(SelectedProduct));
            }
        }
        public async Task ExecuteLoadItemsCommand()
        {
            // Unlike the note and association loaders, this reloads on every run and passes
            // SelectedProduct through even when it is null, replacing the whole collection rather
            // than adding to it.
            List<AlternateProductID> alternateproductidList = await AlternateProductIdHelper.GetAlternateProductIDs(this.SelectedProduct);
            this.AlternateProductIDs = new ObservableCollection<AlternateProductID>(alternateproductidList);
        }
    }
}
