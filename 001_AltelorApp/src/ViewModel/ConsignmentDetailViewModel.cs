/*
 * Exposes the selected object as a ConsignmentDetail, or null when it is any other type.
 */
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    public class ConsignmentDetailViewModel : BaseViewModel
    {
        public ConsignmentDetail ConsignmentDetail => SelectedObject as ConsignmentDetail;

        public ConsignmentDetailViewModel()
        {
        }
    }
}
