using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Asks the server for live stock per bin location; nothing is stored locally.
    /// </summary>
    public static class ProductLocationHelper
    {
        /// <summary>
        /// The product's locations at the product site's site; empty when offline.
        /// </summary>
        public static async Task<List<ProductLocation>> GetProductLocationsAsync(ProductSite productSite)
        {
            return (await GetProductLocationsAsync(productSite.ProductOid, null)).Where(l => l.ProductSite == productSite.Oid).ToList();
        }

        /// <summary>
        /// The quantity of the product on hand in the location; 0 when offline.
        /// </summary>
        public static async Task<decimal> GetQuantityInLocationAsync(int productOid, int? locationOid)
        {
            return (await GetProductLocationsAsync(productOid, locationOid)).Sum(l => l.QuantityOnHand);
        }

        private static async Task<List<ProductLocation>> GetProductLocationsAsync(int? productOid, int? locationOid)
        {
            var response = await AppServiceHelper.SendAsync<AppGetProductLocations, AppGetProductLocationsResponse>(new AppGetProductLocations
            {
                RequestHeader = AppServiceHelper.GetRequestHeader(),
                Product = productOid,
                Location = locationOid
            });
            return response?.ProductLocations?.Where(l => !l.IsDeleted).ToList() ?? new List<ProductLocation>();
        }
    }
}
