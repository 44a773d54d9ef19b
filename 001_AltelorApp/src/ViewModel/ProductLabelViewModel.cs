/*
 * Keeps one label line for editing; assigning EditProductLabelLine raises a property change, so
 * bound fields pick up the new line.
 */
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the label line shown on the ProductLabelLineEdit page.
    /// </summary>
    public class ProductLabelViewModel : BaseViewModel
    {
        /// <summary>
        /// Null until a line is assigned.
        /// </summary>
        private ProductLabelLine editProductLabelLine;

        public ProductLabelViewModel()
        {
            this.Title = "ProductLabel Line";
        }

        public ProductLabelLine EditProductLabelLine
        {
            get { return this.editProductLabelLine; }
            set
            {
                this.editProductLabelLine = value;
                this.OnPropertyChanged(nameof(EditProductLabelLine));
            }
        }
    }
}
