/*
 * Holds the state of the picking screen for one stock transfer out line: the line from the shared
 * selection, a picked flag, whether the mark-as-picked action is shown, and the product image. The
 * two flags do not depend on each other here, so whatever fills this model must set each one.
 */
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the stock transfer out line being picked, whether it can still be picked, and its
    /// product image.
    /// </summary>
    public class StockTransferOutLineDetailViewModel : BaseViewModel
    {
        private bool isItemPicked;
        private bool isMarkItemAsPickedVisible;
        private ImageSource productImage;

        public StockTransferOutLineDetailViewModel()
        {
            this.Title = "Stock Transfer Picking Line";
        }

        /// <summary>
        /// Null when no line is selected or the selection is of another type.
        /// </summary>
        public StockTransferOutLine StockTransferOutLine
        {
            get { return this.SelectedObject as StockTransferOutLine; }
        }

        public bool IsItemPicked
        {
            get { return this.isItemPicked; }
            set
            {
                this.isItemPicked = value;
                this.OnPropertyChanged(nameof(IsItemPicked));
            }
        }

        /// <summary>
        /// Like the other setters, this one notifies even when the value is unchanged, because it
        /// makes no comparison.
        /// </summary>
        public bool IsMarkItemAsPickedVisible
        {
            get { return this.isMarkItemAsPickedVisible; }
            set
            {
                this.isMarkItemAsPickedVisible = value;
                this.OnPropertyChanged(nameof(IsMarkItemAsPickedVisible));
            }
        }

        public ImageSource ProductImage
        {
            get { return this.productImage; }
            set
            {
                this.productImage = value;
                this.OnPropertyChanged(nameof(ProductImage));
            }
        }
    }
}
