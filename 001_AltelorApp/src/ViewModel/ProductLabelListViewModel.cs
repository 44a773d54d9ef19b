/*
 * Loads product label batches through ProductLabelHelper when ExecuteLoadItemsCommand is awaited,
 * and publishes them as a new ProductLabels collection.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Lists the product label batches stored on the device.
    /// </summary>
    public class ProductLabelListViewModel : BaseViewModel
    {
        private ObservableCollection<ProductLabel> productLabels = new ObservableCollection<ProductLabel>();

        public ProductLabelListViewModel()
        {
            this.Title = "Product Labels";
        }

        public ObservableCollection<ProductLabel> ProductLabels
        {
            get { return this.productLabels; }
            set
            {
                this.productLabels = value;
                this.OnPropertyChanged(nameof(ProductLabels));
            }
        }

        public async Task ExecuteLoadItemsCommand()
        {
            // Takes no search or filter, so each call replaces the previous list with the helper's
            // full result in one change notification.
            this.ProductLabels = new ObservableCollection<ProductLabel>(await ProductLabelHelper.GetProductLabelsAsync());
        }
    }
}
