using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    /// <summary>
    /// The service call shown read-only on the detail view.
    /// </summary>
    public class ServiceCallDetailViewModel : BaseViewModel
    {
        public ServiceCallDetailViewModel()
        {
            this.Title = "Service Call";
        }

        public ServiceCall ServiceCall
        {
            get
            {
                return this.SelectedObject as ServiceCall;
            }
        }
    }
}
