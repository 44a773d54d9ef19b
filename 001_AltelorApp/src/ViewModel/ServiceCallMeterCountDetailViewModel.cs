using Altelor.Core.DataTransferObjects.App;
namespace Altelor.App.ViewModel
{
    /// <summary>
    /// The meter reading edited on the service call screen.
    /// </summary>
    public class ServiceCallMeterCountDetailViewModel : BaseViewModel
    {
        public ServiceCallMeterCountDetailViewModel()
        {
            this.Title = "Service Call Meter Count";
        }

        public ServiceCallMeterCount ServiceCallMeterCount
        {
            get
            {
                return this.SelectedObject as ServiceCallMeterCount;
            }
        }
    }
}
