/*
 * Exposes the selected object as a SaleShipment, or null for any other type.
 */
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.ViewModel
{
    public class ConsignmentHeaderViewModel : BaseViewModel
    {
        public SaleShipment SaleShipment => SelectedObject as SaleShipment;

        public ConsignmentHeaderViewModel()
        {
        }
    }
}
