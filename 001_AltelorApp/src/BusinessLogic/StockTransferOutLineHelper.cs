using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using SQLite;
using System;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class StockTransferOutLineHelper
    {
        /// <summary>
        /// Saves the stock transfer out line to the db.
        /// </summary>
        /// <param name="stockTransferOutLine">The stock transfer out line instance to save.</param>
        /// <returns name="task">the async task.</returns>
        public static async Task<bool> InsertOrReplaceAsync(StockTransferOutLine stockTransferOutLine)
        {
            // Always returns true; failures surface as exceptions.
            await DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(stockTransferOutLine);
            return true;
        }
    }
}
