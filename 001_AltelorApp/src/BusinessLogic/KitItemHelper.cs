/*
 * Reads from the local database the kit items whose KitProduct is the given product's Oid, sorted
 * by KitProductName. The product must not be null.
 */
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class KitItemHelper
    {       
        public static async Task<List<KitItem>> GetKitItems(Product product)
        {
            return await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<KitItem>("SELECT * FROM KitItem where KitProduct = ? ORDER BY KitProductName", product.Oid);
        }
    }
}
