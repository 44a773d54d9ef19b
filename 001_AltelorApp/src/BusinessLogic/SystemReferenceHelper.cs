/*
 * Keeps a local SQLite table of SystemReference rows in step with the server and reads values back
 * out of it. DownloadAsync is the only writer. It lets one download run at a time, skips the
 * server when the last refresh is too recent, and asks only for rows changed since the stored
 * last-updated value. The server's rows are applied as upserts and deletes. Two settings rows
 * carry state between calls: the last-refresh time and the last-updated time. The lookup methods
 * read only the local table, so they return what the latest successful download left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;

namespace Altelor.App.BusinessLogic
{
    public static class SystemReferenceHelper
    {
        /// <summary>
        /// Counts one, so a second DownloadAsync waits for the first to finish instead of writing
        /// the same rows alongside it.
        /// </summary>
        private static readonly SemaphoreSlim DownloadLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// If the device is offline, or the lock is not free within SettingHelper.TimeoutMaxWait,
        /// the method returns without downloading and without releasing a lock it never took.
        /// </summary>
        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            // A semaphore is not thread-affine, so the release in finally is safe even when the
            // awaits below resume on another thread.
            if (DeviceHelper.IsConnected && await DownloadLock.WaitAsync(SettingHelper.TimeoutMaxWait))
            {
                try
                {
                    // Taken before the request is sent and saved as the next last-updated value.
                    // Server changes made while the request is in flight then fall after the stamp
                    // and are fetched on the next run.
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                    var dbConnection = DatabaseHelper.GetAsyncConnection();

                    var lastUpdatedSetting = await SettingHelper.GetOrCreateAsync(dbConnection, "SystemReferenceLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, lastUpdatedSetting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "SystemReferenceLastRefreshed");

                    // Worked example: with DataRefreshInterval 15 and a last refresh at 10:00, a
                    // call at 10:10 does nothing and a call at 10:15 downloads; forceFresh skips
                    // the check.
                    if (forceFresh || lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) <= DateTime.Now)
                    {
                        // The refresh time is saved before the request is made. A request that
                        // fails still starts a new interval, so an unforced call does not retry
                        // until that interval has passed.
                        await SettingHelper.SetAsync(dbConnection, "SystemReferenceLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            // Any indicator already showing is hidden first, so only this message
                            // is displayed.
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading system types...", AltelorApplication.DefaultMaskType);
                        }

                        var serviceResponse = await AppServiceHelper.SendAsync<AppGetSystemReferences, AppGetSystemReferencesResponse>(
                            new AppGetSystemReferences()
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                LastUpdated = lastUpdated
                            });

                        // A null response or list leaves the table and the last-updated stamp
                        // below as they were.
                        if (serviceResponse?.SystemReferences != null)
                        {
                            // Rows flagged IsDeleted are split out. Live rows are upserted and
                            // flagged rows are removed by key, so one response can both add and
                            // delete.
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, serviceResponse.SystemReferences.Where(l => !l.IsDeleted));

                            foreach (var deletedItem in serviceResponse.SystemReferences.Where(l => l.IsDeleted))
                            {
                                await dbConnection.DeleteAsync(deletedItem);
                            }
                        }

                        if (lastUpdatedSetting != null && serviceResponse?.SystemReferences != null)
                        {
                            // The last-updated value moves forward only when the response carried
                            // a list, so the same changes are asked for again after an empty or
                            // failed response.
                            lastUpdatedSetting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(lastUpdatedSetting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    // A caller that chains several downloads can pass false to keep one indicator
                    // on screen. The error path above hides it whatever this flag says.
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    DownloadLock.Release();
                }
            }
        }

        public async static Task<List<SystemReference>> GetLookupSystemReferences(string searchText)
        {
            // Only SERVICE-ORDER-ACTIVITY-TYPE rows are returned, filtered by Code when searchText
            // is given, then sorted in memory after loading.
            var query = DatabaseHelper.GetAsyncConnection().Table<SystemReference>().Where(systemreference => systemreference.SystemTypeName == "SERVICE-ORDER-ACTIVITY-TYPE");

            if (!string.IsNullOrEmpty(searchText))
                query = query.Where(s => s.Code.Contains(searchText));

            return (await query.ToListAsync()).OrderBy(systemreference => systemreference.SystemTypeName).ToList();
        }

        public async static Task<int> GetSaleReportDateRange()
        {
            int iSaleReportDateRange = 0;

            var systemReference = await DatabaseHelper.GetAsyncConnection().Table<SystemReference>().Where(s => s.SystemTypeName == "MOBILE-APPLICATION" && s.Code == "DEFAULT-SALES-REPORT-PERIODS").FirstOrDefaultAsync();
            if (systemReference != null)
            {
                // If no MOBILE-APPLICATION / DEFAULT-SALES-REPORT-PERIODS row exists, the result
                // is 0; a Value of "30" gives 30.
                iSaleReportDateRange= Convert.ToInt32(systemReference.Value);
            }

            return iSaleReportDateRange;
        }

        public async static Task<List<SystemReference>> GetSearchLookupSystemReferences(string searchText)
        {
            // A null search text is replaced so the Contains filter always has a value.
            var text = searchText ?? string.Empty;
            var items =   await DatabaseHelper.GetAsyncConnection().Table<SystemReference>().Where(s => s.SystemTypeName == "SERVICE-ORDER-ACTIVITY-TYPE" && s.Code.Contains(text)).ToListAsync();
            return items.OrderBy(systemreference => systemreference.SystemTypeName).ToList();
        }

        /// <summary>
        /// Uses the caller's connection and returns the rows unsorted; an unknown type gives an
        /// empty list.
        /// </summary>
        public static Task<List<SystemReference>> GetSystemReferencesByTypeAsync(SQLite.SQLiteAsyncConnection dbConnection, string typeName)
        {
            return dbConnection.Table<SystemReference>()
                               .Where(r => r.SystemTypeName == typeName)
                               .ToListAsync();
        }
        public static async Task<List<SystemReference>> GetSystemReferencesAsync(string searchString)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            // With no search text every row is returned, sorted by SystemTypeName; with text, rows
            // are sorted by Code instead.
            if (string.IsNullOrEmpty(searchString))
                return await dbConnection.Table<SystemReference>().OrderBy(l => l.SystemTypeName).ToListAsync();

            var sql = new StringBuilder("SELECT * FROM SystemReference");
            var args = new List<object>();

            if (!string.IsNullOrEmpty(searchString))
            {
                sql = sql.Append(" WHERE Code LIKE ?");
                // The text is bound as a parameter wrapped in wildcards, so "AB" becomes "%AB%"
                // and matches any Code containing AB. Any % or _ in the text also acts as a
                // wildcard.
                args.Add($"%{searchString}%");
            }

            sql = sql.Append(" ORDER BY Code");

            return await dbConnection.QueryAsync<SystemReference>(sql.ToString(), args.ToArray());
        }

        public static async Task<bool> GetBooleanAsync(string code)
        {
            bool boolReturn = false;
            // Matches on Code alone, whatever the SystemTypeName, and takes the first row found. A
            // missing row gives false, and Convert.ToBoolean accepts only true/false text.
            var systemReference = await DatabaseHelper.GetAsyncConnection().Table<SystemReference>().Where(c => c.Code == code).FirstOrDefaultAsync();

            if (systemReference != null)
            {
                boolReturn = Convert.ToBoolean(systemReference.Value);
            }

            return boolReturn;
        }

        public static async Task<string> GetStringAsync(string code)
        {
            var strReturn = string.Empty;
            // A missing row gives an empty string rather than null.
            var systemReference = await DatabaseHelper.GetAsyncConnection().Table<SystemReference>().Where(c => c.Code == code).FirstOrDefaultAsync();

            if (systemReference != null)
            {
                strReturn = systemReference.Value;
            }

            return strReturn;
        }
    }
}
