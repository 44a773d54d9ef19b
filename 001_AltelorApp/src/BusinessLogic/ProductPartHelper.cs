using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Reads the parts of a machine product from the local database.
    /// </summary>
    public static class ProductPartHelper
    {
        /// <summary>
        /// The parts whose MachineProduct is the product's Oid, each with its PartProduct loaded.
        /// </summary>
        public static async Task<List<ProductPart>> GetProductPartsAsync(Product product)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var productParts = await dbConnection.QueryAsync<ProductPart>("SELECT * FROM ProductPart WHERE MachineProduct = ?", product.Oid);
            foreach (var productPart in productParts)
            {
                productPart.PartProduct = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, productPart.PartProductOid);
            }
            return productParts;
        }
    }
}
