using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.SaleShipmentPicking
{
    /// <summary>
    /// Display-only holder: the two text properties are set separately from SaleShipmentLine, so
    /// nothing keeps them in step when the line changes.
    /// </summary>
    public class SaleShipmentLineDisplay
    {
        #region Properties
        //A string containing the product id and product name
        public string ProductIDWithName { get; set; }

        //A string containing the quantity with the price

        public string QuantityWithPrice { get; set; }

        #endregion

        #region Properties (from SaleShipmentLine)
        public SaleShipmentLine SaleShipmentLine { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every property null until the caller assigns it.
        /// </summary>
        public SaleShipmentLineDisplay()
        {
            // Nothing!
        }
        #endregion
    }
}
