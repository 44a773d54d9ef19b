/*
 * Downloads product unit changes from the server into the local ProductUnit table, and finds units
 * by code there. DownloadAsync runs one at a time and is throttled by ProductUnitLastRefreshed. It
 * sends ProductUnitLastUpdated as the request's LastUpdated and moves that time forward only after
 * a usable response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using SQLite;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Keeps the local ProductUnit table in step with the server.
    /// </summary>
    public static class ProductUnitHelper
    {
        /// <summary>
        /// Own one-slot semaphore, so product unit downloads wait only for each other, not for
        /// other data sets.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim SyncSemaphore = new System.Threading.SemaphoreSlim(1, 1);
        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            // Waits up to TimeoutMaxWait for any running download. If it times out, the call does
            // nothing.
            if (DeviceHelper.IsConnected && await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
            {
                try
                {
                    // Captured before the request, and saved as ProductUnitLastUpdated only after
                    // a usable response.
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "ProductUnitLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "ProductUnitLastRefreshed");
                    // True when forced, or when now is at least DataRefreshInterval (15) minutes
                    // past the stored refresh time. A never-set time reads as MinValue, so the
                    // first run always downloads.
                    if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                    {
                        // Stamped before the request, so a failed download still counts as a
                        // refresh for throttling.
                        await SettingHelper.SetAsync(dbConnection, "ProductUnitLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading product units...", AltelorApplication.DefaultMaskType);
                        }

                        var getProductUnits = new AppGetProductUnits
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        };

                        var response = await AppServiceHelper.SendAsync<AppGetProductUnits, AppGetProductUnitsResponse>(getProductUnits);
                        // Units flagged IsDeleted are removed by key. All others are inserted or
                        // replaced, so a row the server changed overwrites the local copy.
                        if (response?.ProductUnits != null)
                        {
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.ProductUnits.Where(l => !l.IsDeleted));

                            foreach (var o in response.ProductUnits.Where(l => l.IsDeleted))
                            {
                                await dbConnection.DeleteAsync(o);
                            }
                        }

                        // Skipped on a null response, leaving the old time for the next request.
                        if (setting != null && response?.ProductUnits != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The indicator goes even when the caller asked to keep it, before the error
                    // is shown.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Runs only after a successful WaitAsync, keeping the semaphore's count at
                    // one.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// The unit with this code, or null.
        /// </summary>
        public static Task<ProductUnit> GetProductUnitByCode(string code)
        {
            // The filter runs as SQL against the local table only; nothing is downloaded here.
            return DatabaseHelper.GetAsyncConnection().Table<ProductUnit>().Where(u => u.Code == code).FirstOrDefaultAsync();
        }
    }
}
