/*
 * Downloads location changes from the server into the local Location table, and answers lookups
 * from that table. DownloadAsync holds a one-slot semaphore for the whole run. It skips the
 * request unless forced or the last refresh is at least DataRefreshInterval minutes old, then
 * writes the undeleted rows and removes the deleted ones. Two settings carry state between runs:
 * LocationLastRefreshed throttles requests, and LocationLastUpdated is the time sent with the next
 * request. GetLocationAsync and GetLocationsAsync read only the local table.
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
    /// Keeps the local Location table in step with the server and looks locations up.
    /// </summary>
    public static class LocationHelper
    {
        /// <summary>
        /// One slot, so only one DownloadAsync of this class runs at a time; the other helpers hold
        /// their own semaphores.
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
                    // Taken before the request, and stored as LocationLastUpdated only after a
                    // usable response, so the next run asks from a moment no later than this one.
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "LocationLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "LocationLastRefreshed");
                    // Example: refreshed at 10:00 with the 15-minute interval, a call at 10:14 is
                    // skipped and one at 10:15 downloads. A missing or unparsable setting reads as
                    // MinValue, so it always downloads.
                    if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                    {
                        // Written before the request, so a run that fails later still holds off
                        // unforced runs for the interval.
                        await SettingHelper.SetAsync(dbConnection, "LocationLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            // Clears any indicator already showing, such as one left by an earlier
                            // download called with hideLoadingIndicatorWhenDone false.
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading locations...", AltelorApplication.DefaultMaskType);
                        }

                        var getLocations = new AppGetLocations
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        };

                        var response = await AppServiceHelper.SendAsync<AppGetLocations, AppGetLocationsResponse>(getLocations);
                        // A null response or list leaves the table and LocationLastUpdated
                        // unchanged, so the next run sends the same time.
                        if (response?.Locations != null)
                        {
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Locations.Where(l => !l.IsDeleted));

                            foreach (var o in response.Locations.Where(l => l.IsDeleted))
                            {
                                await dbConnection.DeleteAsync(o);
                            }
                        }

                        if (setting != null && response?.Locations != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Hides the indicator even when hideLoadingIndicatorWhenDone is false, before
                    // the error is shown.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Reached only after WaitAsync succeeded, so each release matches one acquired
                    // slot.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// The location with this code (any letter case), or null.
        /// </summary>
        public static Task<Location> GetLocationAsync(string code)
        {
            return DatabaseHelper.GetAsyncConnection().Table<Location>().Where(l => l.Code == code).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Locations whose code or description contains searchText, limited to one site when site
        /// is given, ordered by code.
        /// </summary>
        public static Task<List<Location>> GetLocationsAsync(string searchText, int? site)
        {
            // Placeholders and args are added in the same order. Example: searchText "A1" and site
            // 3 give "... WHERE (Code LIKE ? OR Description LIKE ?) AND Site = ? ORDER BY Code"
            // with args "%A1%", "%A1%", 3. With neither filter, every row comes back.
            var sql = "SELECT * FROM Location";
            var list = new List<string>();
            var args = new List<object>();

            if (!string.IsNullOrEmpty(searchText))
            {
                list.Add("(Code LIKE ? OR Description LIKE ?)");
                args.Add("%" + searchText + "%");
                args.Add("%" + searchText + "%");
            }

            if (site != null)
            {
                list.Add("Site = ?");
                args.Add(site.Value);
            }

            if (list.Count > 0)
            {
                sql = sql + " WHERE " + string.Join(" AND ", list);
            }

            return DatabaseHelper.GetAsyncConnection().QueryAsync<Location>(sql + " ORDER BY Code", args.ToArray());
        }
    }
}
