/*
 * Reads and saves purchase receipt lines in the local database, without filling any related
 * objects.
 */
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.BusinessLogic
{
    public static class PurchaseReceiptLineHelper
    {
        #region Methods

        /// <summary>
        /// Returns the lines in table order; a null receipt throws when its Oid is read.
        /// </summary>
        public static async Task<System.Collections.Generic.List<PurchaseReceiptLine>> GetPurchaseReceiptLines(PurchaseReceipt purchaseReceipt)
        {
            return await DatabaseHelper
                .GetAsyncConnection()
                .QueryAsync<PurchaseReceiptLine>("SELECT * FROM PurchaseReceiptLine where PurchaseReceipt = ?", purchaseReceipt.Oid);
        }

        public static async Task CreateOrUpdateAsync(PurchaseReceiptLine purchaseReceiptLine)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            // An Oid of -1 marks a line not yet stored, which is inserted; any other Oid updates
            // the row with that key.
            if (purchaseReceiptLine.Oid == -1)
            {
                await dbConnection.InsertAsync(purchaseReceiptLine);
            }
            else
            {
                await dbConnection.UpdateAsync(purchaseReceiptLine);
            }
        }

        #endregion Methods
    }
}
