/*
 * Downloads sites from the server into the local Site table and reads the logged user's site.
 * DownloadAsync runs one download at a time. It skips the request when the last one was under
 * DataRefreshInterval minutes ago, unless forced. It sends the stored SiteLastUpdated time as
 * LastUpdated, upserts the rows not flagged IsDeleted and deletes the flagged ones. Both times
 * live in the Setting table through SettingHelper.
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
    /// Keeps the local Site table in step with the server and finds the device's site.
    /// </summary>
    public static class SiteHelper
    {
        /// <summary>
        /// Count 1 and shared by every DownloadAsync call here, so only one site download runs at a
        /// time; UserHelper has its own.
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
                    // Captured before the request; it becomes the new SiteLastUpdated only after a
                    // response with a Sites list arrives.
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "SiteLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "SiteLastRefreshed");
                    // With a 10-minute interval and a refresh at 10:00, a call at 10:05 does
                    // nothing unless forceFresh; at 10:10 the sum is not later than now, so it
                    // downloads.
                    if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                    {
                        // Stored before the request, so a failed download still starts a new
                        // interval.
                        await SettingHelper.SetAsync(dbConnection, "SiteLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            // Replaces any indicator left showing by an earlier call made with
                            // hideLoadingIndicatorWhenDone false.
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading sites...", AltelorApplication.DefaultMaskType);
                        }

                        var getSites = new AppGetSites
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        };

                        var response = await AppServiceHelper.SendAsync<AppGetSites, AppGetSitesResponse>(getSites);
                        if (response?.Sites != null)
                        {
                            // Live rows go in one transaction; deleted ones are then removed by
                            // primary key one at a time.
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Sites.Where(l => !l.IsDeleted));

                            foreach (var o in response.Sites.Where(l => l.IsDeleted))
                            {
                                await dbConnection.DeleteAsync(o);
                            }
                        }

                        // A null response or list leaves the watermark unchanged, so the next call
                        // asks from the same time.
                        if (setting != null && response?.Sites != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Hides the indicator even when hideLoadingIndicatorWhenDone is false.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Reached only after the wait succeeded, so the slot is freed even when the
                    // download threw.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// The logged user's site, or null when there is no user or the site is not stored.
        /// </summary>
        public static Task<Site> GetCurrentSite()
        {
            return DatabaseHelper.GetObjectByKey<Site>(DatabaseHelper.GetAsyncConnection(), AltelorApplication.LoggedUser?.SiteOid);
        }
    }
}
