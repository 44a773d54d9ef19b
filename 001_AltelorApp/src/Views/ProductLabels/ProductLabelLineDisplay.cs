/*
 * Pairs a product label line transfer object with two display strings, text and detail.
 */
namespace Altelor.App.Views.ProductLabels
{
    public class ProductLabelLineDisplay
    {
        public string Text { get; set; }
        public string Detail { get; set; }
        public Core.DataTransferObjects.App.ProductLabelLine ProductLabelLine { get; set; }
    }
}
