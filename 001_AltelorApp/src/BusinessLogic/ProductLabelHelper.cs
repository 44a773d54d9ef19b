using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Static helpers for local product label batches and their lines.
    /// </summary>
    public static class ProductLabelHelper
    {
        /// <summary>
        /// An Oid of -1 marks a label that is not yet stored, so it is inserted; any other value is
        /// updated in place.
        /// </summary>
        public static async Task CreateOrUpdate(ProductLabel productLabel)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            if (productLabel.Oid == -1)
            {
                await dbConnection.InsertAsync(productLabel);
            }
            else
            {
                await dbConnection.UpdateAsync(productLabel);
            }
        }

        /// <summary>
        /// Same -1 rule as for labels.
        /// </summary>
        public static async Task CreateOrUpdate(ProductLabelLine productLabelLine)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            if (productLabelLine.Oid == -1)
            {
                await dbConnection.InsertAsync(productLabelLine);
            }
            else
            {
                await dbConnection.UpdateAsync(productLabelLine);
            }
        }

        /// <summary>
        /// Every stored label batch, newest first.
        /// </summary>
        public static Task<List<ProductLabel>> GetProductLabelsAsync()
        {
            return DatabaseHelper.GetAsyncConnection().QueryAsync<ProductLabel>("SELECT * FROM ProductLabel ORDER BY Date DESC");
        }

        public static Task<List<ProductLabelLine>> GetProductLabelLinesAsync(ProductLabel productLabel)
        {
            return DatabaseHelper.GetAsyncConnection().QueryAsync<ProductLabelLine>("SELECT * FROM ProductLabelLine WHERE ProductLabel = ? ORDER BY Oid", productLabel.Oid);
        }

        public static async Task DeleteProductLabelLineAsync(ProductLabelLine productLabelLine)
        {
            await DatabaseHelper.GetAsyncConnection().ExecuteAsync("DELETE FROM ProductLabelLine WHERE Oid = ?", productLabelLine.Oid);
        }

        /// <summary>
        /// Deletes the label and its lines.
        /// </summary>
        public static async Task DeleteProductLabelAsync(ProductLabel productLabel)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            await dbConnection.ExecuteAsync("DELETE FROM ProductLabelLine WHERE ProductLabel = ?", productLabel.Oid);
            await dbConnection.ExecuteAsync("DELETE FROM ProductLabel WHERE Oid = ?", productLabel.Oid);
        }
    }
}
