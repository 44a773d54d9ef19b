/*
 * Pairs two preformatted strings with the stock transfer out line object they are shown for.
 */
namespace Altelor.App.Views.StockTransferOuts {
    public class StockTransferOutLineDisplay {
        public string ProductIDWithName { get; set; }
        public string QuantityWithPrice { get; set; }
        public Core.DataTransferObjects.App.StockTransferOutLine StockTransferOutLine { get; set; }
    }
}
