using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class SaleShipmentLineHelper
    {
        /// <summary>
        /// Saves the sale shipment line to the db. Always returns true; failures surface as
        /// exceptions.
        /// </summary>
        public static async Task<bool> InsertOrReplaceAsync(SaleShipmentLine saleShipmentLine)
        {
            await DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(saleShipmentLine);
            return true;
        }
    }
}
