/*
 * Refreshes the local Territory table from the server and reads the named territories back for
 * display. Download shows a loading message and asks for every territory. It then applies the
 * response as upserts for live rows and deletes for rows flagged IsDeleted. GetTerritories reads
 * only the local table, so it reflects the last successful download.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using System.Linq;

namespace Altelor.App.BusinessLogic
{
    public static class TerritoryHelper
    {
        /// <summary>
        /// Returns true in every case, including after an error has been caught and shown.
        /// </summary>
        public static async Task<bool> Download()
        {
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Downloading territories...", AltelorApplication.DefaultMaskType);

                var dbConnection = DatabaseHelper.GetAsyncConnection();

                // MinValue asks for changes since the earliest possible time, so each call fetches
                // the full territory list.
                var lastUpdated =DateTime.MinValue;

                var serviceResponse = await AppServiceHelper.SendAsync<AppGetTerritories, AppGetTerritoriesResponse>(
                    new AppGetTerritories()
                    {
                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                        LastUpdated = lastUpdated
                    });

                if (serviceResponse?.Territories != null)
                {
                    // Live rows are upserted and flagged rows are deleted by key; a null response
                    // or list leaves the table unchanged.
                    await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, serviceResponse.Territories.Where(l => !l.IsDeleted));

                    foreach (var deletedItem in serviceResponse.Territories.Where(l => l.IsDeleted))
                    {
                        await dbConnection.DeleteAsync(deletedItem);
                    }
                }

            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }

            return true;
        }

        public static async Task<List<Territory>> GetTerritories()
        {
            // Rows with a null or empty Description are dropped before sorting by Description in
            // memory.
            var territories = await DatabaseHelper.GetAsyncConnection().Table<Territory>().Where(territory => !string.IsNullOrEmpty(territory.Description)).ToListAsync();
            return territories.OrderBy(territory => territory.Description).ToList();
        }

    }
}
