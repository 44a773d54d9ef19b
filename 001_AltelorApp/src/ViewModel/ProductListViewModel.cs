/*
 * Backs the product list. ExecuteLoadItemsCommand runs the current SearchText through
 * ProductHelper with a null category. RefreshListCommand downloads products and then reruns that
 * search. One static flag lets only one refresh run at a time across every instance.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class ProductListViewModel : BaseViewModel
    {
        /// <summary>
        /// 0 means idle and 1 means a refresh is running; because it is static, every
        /// ProductListViewModel shares the flag.
        /// </summary>
        private static int refreshListLock;
        private Command refreshListCommand;
        private string searchText = string.Empty;
        private ObservableCollection<Product> products = new ObservableCollection<Product>();

        public ProductListViewModel()
        {
            this.Title = "Products";
        }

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
        public Command RefreshListCommand
        {
            get
            {
                return this.refreshListCommand ?? (this.refreshListCommand = new Command(async () => await this.ExecuteRefreshListCommand()));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            this.Products = new ObservableCollection<Product>(await ProductHelper.GetProductsAsync(this.SearchText, null));
        }

        /// <summary>
        /// Downloads the catalogue, then repeats the current search; overlapping refreshes are dropped.
        /// </summary>
        private async Task ExecuteRefreshListCommand()
        {
            // Only one caller can swap the flag from 0 to 1; a call made while the flag is 1
            // returns at once and does no download.
            if (Interlocked.CompareExchange(ref refreshListLock, 1, 0) == 0)
            {
                try
                {
                    await ProductHelper.DownloadAsync(true, true);
                    // With an empty search nothing is reloaded, so the list keeps what it showed
                    // before the download.
                    if (!string.IsNullOrEmpty(this.SearchText))
                    {
                        await this.ExecuteLoadItemsCommand();
                    }
                }
                finally
                {
                    // Runs even when the download or the reload throws, so a failure cannot leave
                    // the flag stuck at 1; the exception still propagates.
                    Interlocked.CompareExchange(ref refreshListLock, 0, 1);
                }
            }
        }
    }
}
