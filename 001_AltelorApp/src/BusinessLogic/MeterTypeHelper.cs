/*
 * Refreshes the local MeterType table from the app service and reads it back. Download always asks
 * for the full list by sending DateTime.MinValue as LastUpdated. It stores the entries not marked
 * deleted and removes those that are. It returns false after showing any error and true otherwise.
 * GetMeterTypes loads the whole table and sorts it by Code in memory.
 */
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class MeterTypeHelper
    {
        #region Methods

        /*
         * Download all the meter types to the DB
         */

        public static async Task<bool> Download()
        {           
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Downloading meter types...",
                    AltelorApplication.DefaultMaskType);

                var dbConnection = DatabaseHelper.GetAsyncConnection();
              
                // No stored stamp is read, so every call requests all meter types, not only
                // changes.
                DateTime lastUpdated = DateTime.MinValue;

                var serviceResponse =
                    await AppServiceHelper.SendAsync<AppGetMeterTypes, AppGetMeterTypesResponse>(
                        new AppGetMeterTypes { RequestHeader = AppServiceHelper.GetRequestHeader(), LastUpdated = lastUpdated });

                // A null response or list leaves the table as it was and still returns true.
                if (serviceResponse?.MeterTypes != null)
                {
                    await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection,
                           serviceResponse.MeterTypes.Where(l => !l.IsDeleted));

                    // Delete records with IsDeleted = true
                    foreach (MeterType theDeletedMeterType in serviceResponse.MeterTypes.Where(l => l.IsDeleted)){
                        await dbConnection.DeleteAsync(theDeletedMeterType);
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
                return false;
            }

            return true;
        }        

        public static async Task<List<MeterType>> GetMeterTypes()
        {
            // Sorting runs after loading, so it follows .NET's default string comparison of Code
            // rather than SQLite collation.
            return (await DatabaseHelper.GetAsyncConnection().Table<MeterType>().ToListAsync())
                .OrderBy(metertype => metertype.Code).ToList();
        }

        #endregion Methods
    }
}
