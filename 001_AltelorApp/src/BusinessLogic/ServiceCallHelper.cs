/*
 * Downloads service call changes into the local ServiceCall table, together with each call's
 * activities, activity parts and meter counts, and asks the server for a call's file attachments.
 * DownloadAsync runs one at a time behind its own semaphore, is throttled by
 * ServiceCallLastRefreshed, and sends ServiceCallLastUpdated as the request's LastUpdated. Calls
 * flagged deleted are removed with their child rows; the others are written with their children.
 * GetFileAttachments goes straight to the server and stores nothing.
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
    /// Keeps the local ServiceCall table in step with the server and fetches call attachments.
    /// </summary>
    public static class ServiceCallHelper
    {
        /// <summary>
        /// One slot, shared only by the DownloadAsync calls of this class.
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
                    // Taken before the request; it becomes ServiceCallLastUpdated only when the
                    // response holds a call list.
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "ServiceCallLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "ServiceCallLastRefreshed");
                    // Example: last refreshed at 09:00, a call at 09:10 skips the download and one
                    // at 09:15 or later runs it. forceFresh always runs it.
                    if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                    {
                        // Stamped before sending, so even a failed attempt delays the next
                        // unforced one by the interval.
                        await SettingHelper.SetAsync(dbConnection, "ServiceCallLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading service calls...", AltelorApplication.DefaultMaskType);
                        }

                        var getServiceCalls = new AppGetServiceCalls
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        };

                        var response = await AppServiceHelper.SendAsync<AppGetServiceCalls, AppGetServiceCallsResponse>(getServiceCalls);
                        if (response?.ServiceCalls != null)
                        {
                            // Calls are written before their children; calls flagged deleted are
                            // not written here.
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.ServiceCalls.Where(l => !l.IsDeleted));

                            // The server's activities (with their parts) and meter counts travel with
                            // each call; rows added on the device are kept.
                            foreach (var o in response.ServiceCalls.Where(l => !l.IsDeleted))
                            {
                                // A null Activities, Parts or MeterCounts list counts as empty, so
                                // a call without children is still stored.
                                foreach (var activity in o.Activities ?? new List<ServiceCallActivity>())
                                {
                                    await dbConnection.InsertOrReplaceAsync(activity);
                                    await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, activity.Parts ?? new List<ServiceCallActivityPart>());
                                }
                                await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, o.MeterCounts ?? new List<ServiceCallMeterCount>());
                            }

                            foreach (var o in response.ServiceCalls.Where(l => l.IsDeleted))
                            {
                                // Parts go first because the subquery finds them through the
                                // call's activities, which must still exist. Then come activities,
                                // meter counts, and finally the call itself, removed by its key.
                                await dbConnection.ExecuteAsync("DELETE FROM ServiceCallActivityPart WHERE ServiceCallActivity IN (SELECT Oid FROM ServiceCallActivity WHERE ServiceCall = ?)", o.Oid);
                                await dbConnection.ExecuteAsync("DELETE FROM ServiceCallActivity WHERE ServiceCall = ?", o.Oid);
                                await dbConnection.ExecuteAsync("DELETE FROM ServiceCallMeterCount WHERE ServiceCall = ?", o.Oid);
                                await dbConnection.DeleteAsync(o);
                            }
                        }

                        // Only a non-null call list moves ServiceCallLastUpdated forward;
                        // otherwise the next run asks from the same time.
                        if (setting != null && response?.ServiceCalls != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Hidden here whatever hideLoadingIndicatorWhenDone says, before the error
                    // message is shown.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Reached only after WaitAsync returned true, so each release pairs with one
                    // entry.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Asks the server for the files attached to the call; empty when offline.
        /// </summary>
        public static async Task<List<FileAttachment>> GetFileAttachments(int serviceCallOid)
        {
            var response = await AppServiceHelper.SendAsync<AppGetServiceCallAttachments, AppGetServiceCallAttachmentsResponse>(new AppGetServiceCallAttachments
            {
                RequestHeader = AppServiceHelper.GetRequestHeader(),
                ServiceCall = serviceCallOid
            });
            // A null response or null list yields a new empty list, so callers can iterate without
            // a null check.
            return response?.FileAttachments ?? new List<FileAttachment>();
        }
    }
}
