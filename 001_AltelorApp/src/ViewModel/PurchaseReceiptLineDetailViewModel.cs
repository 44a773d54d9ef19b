/*
 * Holds the receipt line being put away, read from the shared SelectedObject that
 * PurchaseReceiptDetailViewModel sets, and a product image whose setter notifies bindings; the
 * line is null when SelectedObject is not a PurchaseReceiptLine.
 */
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the receipt line being put away and its product image.
    /// </summary>
    public class PurchaseReceiptLineDetailViewModel : BaseViewModel
    {
        private ImageSource productImage;

        public PurchaseReceiptLineDetailViewModel()
        {
            this.Title = "Purchase Receipt Line";
        }

        public PurchaseReceiptLine PurchaseReceiptLine
        {
            get { return this.SelectedObject as PurchaseReceiptLine; }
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
