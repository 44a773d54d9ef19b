/*
 * Pairs a purchase receipt line with two display strings; the class only stores them and holds no
 * logic.
 */
namespace Altelor.App.Views.PurchaseReceipts
{
    #region Using Directives

    using Altelor.Core.DataTransferObjects.App;

    #endregion

    public class PurchaseReceiptLineDisplay
    {
        #region Public Properties

        public string ProductIDWithName { get; set; }

        /// <summary>
        /// Nothing here keeps the two strings in step with this line, so whoever sets the line sets
        /// them too.
        /// </summary>
        public PurchaseReceiptLine PurchaseReceiptLine { get; set; }

        public string QuantityWithPrice { get; set; }
        #endregion
    }
}
