using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Reads product associations from the local database.
    /// </summary>
    public static class ProductAssociationHelper
    {
        /// <summary>
        /// Fills only Oid and ProductAssociatedToName, sorted by ProductAssociatedToName, for
        /// associations that start from the given product.
        /// </summary>
        public static async Task<List<ProductAssociation>> GetProductAssociations(Product product)
        {
            string query = "select Oid, ProductAssociatedToName from ProductAssociation where ProductAssociatedFrom = ?"
                + " ORDER BY ProductAssociatedToName";

            return await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<ProductAssociation>(query, product.Oid);

        }
    }
}
