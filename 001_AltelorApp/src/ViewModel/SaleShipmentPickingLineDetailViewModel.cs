/*
 * Holds the state of one sale shipment line's picking screen. The line comes from the shared
 * SelectedObject, and the view sets the picked flag and the product image and binds to them.
 */
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the sale shipment line being picked, whether it is picked, and its product image.
    /// </summary>
    public class SaleShipmentPickingLineDetailViewModel : BaseViewModel
    {
        private bool isItemPicked;
        private ImageSource productImage;

        public SaleShipmentPickingLineDetailViewModel()
        {
            this.Title = "Sale Shipment Line Picking";
        }

        /// <summary>
        /// Null when nothing is selected or the selection is not a SaleShipmentLine, because the as
        /// cast returns null instead of throwing.
        /// </summary>
        public SaleShipmentLine SaleShipmentLine
        {
            get { return this.SelectedObject as SaleShipmentLine; }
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
