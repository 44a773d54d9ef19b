/*
 * Backs a product picker that filters by SearchText and the optional CategoryType;
 * ExecuteLoadItemsCommand passes both to ProductHelper and replaces Products with the result.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Enumerations;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
namespace Altelor.App.ViewModel
{
    public class ProductLookupViewModel : BaseViewModel
    {
        private string searchText = string.Empty;
        private ObservableCollection<Product> products = new ObservableCollection<Product>();

        public ProductLookupViewModel()
        {
            this.Title = "Select Product";
        }

        /// <summary>
        /// When left null, the lookup passes a null category, as ProductListViewModel always does.
        /// </summary>
        public CategoryType? CategoryType { get; set; }

        public ObservableCollection<Product> Products
        {
            get
            {
                return this.products;
            }
            set
            {
                this.products = value;
                this.OnPropertyChanged(nameof(Products));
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

        public async Task ExecuteLoadItemsCommand()
        {
            // Reads SearchText and CategoryType at call time, so set them before awaiting; the
            // previous Products collection is replaced, not cleared.
            this.Products = new ObservableCollection<Product>(await ProductHelper.GetProductsAsync(this.SearchText, this.CategoryType));
        }
    }
}
