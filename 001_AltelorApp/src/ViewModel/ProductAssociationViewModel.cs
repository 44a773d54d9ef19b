/*
 * Loads a product's associations for display and keeps one of them selected.
 * ExecuteLoadItemsCommand fetches the list through ProductAssociationHelper only while
 * ProductAssociations is empty, selects the first item, and announces the list on the
 * MessagingCenter message "ProductAssociationLoaded". LoadChildItems then replaces the selected
 * item with the complete row from the database, found by its Oid. Because the selection lives in
 * the base view model's SelectedObject, the setter raises its own change notification for
 * SelectedProductAssociation.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class ProductAssociationViewModel : BaseViewModel
    {
        private Command loadItemsCommand;
        private Product selectedProduct;
        private ObservableCollection<ProductAssociation> productassociations = new ObservableCollection<ProductAssociation>();

        public ProductAssociationViewModel()
        {
            this.Title = "Product Association";
        }

        public Command LoadItemsCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return this.loadItemsCommand ?? (this.loadItemsCommand = new Command(async () => await this.ExecuteLoadItemsCommand()));
            }
        }
        public ObservableCollection<ProductAssociation> ProductAssociations
        {
            get
            {
                return this.productassociations;
            }
            set
            {
                this.productassociations = value;
                this.OnPropertyChanged(nameof(ProductAssociations));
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
        /// <summary>
        /// Backed by the shared SelectedObject, so a detail view model given the tapped item shows it.
        /// </summary>
        public ProductAssociation SelectedProductAssociation
        {
            get
            {
                return this.SelectedObject as ProductAssociation;
            }
            set
            {
                this.SelectedObject = value;
                this.OnPropertyChanged(nameof(SelectedProductAssociation));
            }
        }

        /// <summary>
        /// The list query fills only the name, so the detail reads the whole association again.
        /// </summary>
        public override async Task LoadChildItems()
        {
            if (this.SelectedProductAssociation != null)
            {
                // The reloaded object is assigned back through the setter, so bindings see the
                // full association.
                this.SelectedProductAssociation = await DatabaseHelper.GetObjectByKey<ProductAssociation>(DatabaseHelper.GetAsyncConnection(), this.SelectedProductAssociation.Oid);
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // Loads only into an empty collection, so a later product change does not refetch
            // until the collection is cleared or replaced.
            if (this.ProductAssociations.Count == 0)
            {
                List<ProductAssociation> associationList = await ProductAssociationHelper.GetProductAssociations(this.SelectedProduct);
                this.ProductAssociations = new ObservableCollection<ProductAssociation>(associationList);
            }
            // An empty list leaves nothing selected; otherwise the first association becomes
            // SelectedObject.
            this.SelectedProductAssociation = this.ProductAssociations.Count > 0 ? this.ProductAssociations.FirstOrDefault() : null;
            // ToList sends a snapshot copy, so receivers do not hold the bound collection.
            MessagingCenter.Send(this, "ProductAssociationLoaded", this.ProductAssociations.ToList());
        }
    }
}
