using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    /// <summary>
    /// The part row edited under its activity.
    /// </summary>
    public class ServiceCallActivityPartDetailViewModel : BaseViewModel
    {
        public ServiceCallActivityPartDetailViewModel()
        {
            this.Title = "Service Order Activity Part";
        }

        public ServiceCallActivityPart SelectedServiceCallActivityPart
        {
            get
            {
                return this.SelectedObject as ServiceCallActivityPart;
            }
        }

        /// <summary>
        /// The part's product, once UpdateBindings has loaded it.
        /// </summary>
        public Product Product
        {
            get
            {
                return this.SelectedServiceCallActivityPart?.Product;
            }
        }
    }
}
