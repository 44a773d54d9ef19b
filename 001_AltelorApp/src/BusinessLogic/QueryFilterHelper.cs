/*
 * Refreshes the local QueryFilter table from the server and reads back the filters for one form or
 * report.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using System;
using System.Linq;
using System.Collections.Generic;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.BusinessLogic
{
    public static class QueryFilterHelper
    {
        /// <summary>
        /// Always requests from DateTime.MinValue, so each call fetches the full list; non-deleted
        /// filters are inserted or replaced and deleted ones are removed by key. The result is true
        /// even when the call failed, because the error is shown to the user instead.
        /// </summary>
        public static async Task<bool> Download()
        {
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Downloading query filters...", AltelorApplication.DefaultMaskType);
                SQLite.SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();

                DateTime lastUpdated = DateTime.MinValue;

                AppGetQueryFiltersResponse serviceResponse = await AppServiceHelper.SendAsync<AppGetQueryFilters, AppGetQueryFiltersResponse>(
                new AppGetQueryFilters
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    LastUpdated = lastUpdated
                });
                // A null response or a null list changes nothing locally.
                if (serviceResponse?.QueryFilters != null)
                {

                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, serviceResponse.QueryFilters.Where(l => !l.IsDeleted));
                        foreach (var queryFilter in serviceResponse.QueryFilters.Where(l => l.IsDeleted))
                        {
                            await dbConnection.DeleteAsync(queryFilter);
                        }

                }
            }
            catch(Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }

            return true;
        }
        /// <summary>
        /// formReport is an int written straight into the SQL text; the matching filters come back
        /// sorted by Name.
        /// </summary>
        public static  async Task<List<QueryFilter>> GetQueryFilters(int formReport)
        {
            SQLite.SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();
            string query = "select * from QueryFilter where FormReport = " + formReport.ToString() + "  ORDER BY Name";

            return await dbConnection.QueryAsync<QueryFilter>(query);
        }
    }
}
