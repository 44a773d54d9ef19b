/*
 * Loads from the local database all AlternateProductID rows whose Product column equals the given
 * product's Oid; a null product throws before the query runs.
 */
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
	public static class AlternateProductIdHelper
	{
		public static async Task<List<AlternateProductID>> GetAlternateProductIDs(Product product)
		{
            return await DatabaseHelper.GetAsyncConnection().QueryAsync<AlternateProductID>("SELECT * FROM AlternateProductID WHERE Product = ?", product.Oid);
		}
	}
}
