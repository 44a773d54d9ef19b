/*
 * Exposes the selected object as a ServiceCallActivity for a read-only view; the property is null
 * when nothing is selected or the selection is of another type.
 */
using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    /// <summary>
    /// The activity shown read-only with its parts.
    /// </summary>
    public class ServiceCallActivityDetailViewModel : BaseViewModel
    {
        public ServiceCallActivityDetailViewModel()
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
