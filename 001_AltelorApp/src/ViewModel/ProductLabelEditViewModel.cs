/*
 * Pairs the product label read from the shared SelectedObject with a replaceable collection of
 * line display rows, whose setter notifies bindings.
 */
using System.Collections.ObjectModel;
using Altelor.App.Views.ProductLabels;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the product label batch being edited and the display rows of its lines.
    /// </summary>
    public class ProductLabelEditViewModel : BaseViewModel
    {
        private ObservableCollection<ProductLabelLineDisplay> productLabelLines = new ObservableCollection<ProductLabelLineDisplay>();

        public ProductLabelEditViewModel()
        {
            this.Title = "Product Label";
        }

        public ProductLabel ProductLabel
        {
            // Null when SelectedObject is not a ProductLabel; there is no setter, so the label
            // changes only through SelectedObject.
            get { return this.SelectedObject as ProductLabel; }
        }

        public ObservableCollection<ProductLabelLineDisplay> ProductLabelLines
        {
            get { return this.productLabelLines; }
            set
            {
                this.productLabelLines = value;
                this.OnPropertyChanged(nameof(ProductLabelLines));
            }
        }
    }
}
