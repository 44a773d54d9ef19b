using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Holds the delivery line (drop) shown on the line detail view.
    /// </summary>
    public class DeliveryLineDetailViewModel : BaseViewModel
    {
        public DeliveryLineDetailViewModel()
        {
            this.Title = "Delivery";
        }

        public DeliveryLine DeliveryLine
        {
            get { return this.SelectedObject as DeliveryLine; }
        }
    }
}
