using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    /// <summary>
    /// The activity edited in its block on the service call screen.
    /// </summary>
    public class ServiceCallActivityEditViewModel : BaseViewModel
    {
        public ServiceCallActivityEditViewModel()
        {
            this.Title = "Service Order Activity";
        }

        public ServiceCallActivity ServiceCallActivity
        {
            get
            {
                return this.SelectedObject as ServiceCallActivity;
            }
        }
    }
}
