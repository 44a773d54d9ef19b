/*
 * Mirrors the server's card types into the local CardType table and searches them by code.
 * DownloadAsync follows the watermark-and-interval pattern of the card download. Unlike that
 * download, it serialises calls with a semaphore that waits up to a timeout, does no wipe and no
 * retry, and shows errors to the user instead of rethrowing them. GetCardTypesAsync reads only the
 * local table.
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
using Altelor.Core.DataTransferObjects.General;
using SQLite;
using Xamarin.Essentials;

namespace Altelor.App.BusinessLogic
{
    public static class CardTypeHelper
    {
        /// <summary>
        /// One slot, so at most one card-type download runs at a time; later callers wait up to
        /// SettingHelper.TimeoutMaxWait.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim SyncSemaphore = new System.Threading.SemaphoreSlim(1, 1);
        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            // If the wait times out, the call returns without downloading, and without releasing,
            // since the lock was never taken.
            if (DeviceHelper.IsConnected && await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
            {
                try
                {
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "CardTypeLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "CardTypeLastRefreshed");
                    // A missing watermark does not force a request here; only forceFresh or an
                    // elapsed DataRefreshInterval does.
                    if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                    {
                        // Stamped before the request, so a failed download still holds off
                        // unforced calls until the interval passes.
                        await SettingHelper.SetAsync(dbConnection, "CardTypeLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading card types...", AltelorApplication.DefaultMaskType);
                        }

                        var getCardTypes = new AppGetCardTypes
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        };

                        var response = await AppServiceHelper.SendAsync<AppGetCardTypes, AppGetCardTypesResponse>(getCardTypes);
                        if (response?.CardTypes != null)
                        {
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.CardTypes.Where(l => !l.IsDeleted));

                            // Each deleted type is removed by the primary key of the received
                            // object, with no local lookup first.
                            foreach (var o in response.CardTypes.Where(l => l.IsDeleted))
                            {
                                await dbConnection.DeleteAsync(o);
                            }
                        }

                        // The watermark advances only when a type list came back, and is set to
                        // the time captured at the start of this pass.
                        if (setting != null && response?.CardTypes != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are shown and swallowed, so a caller cannot tell a failed download
                    // from a skipped one.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Releases the lock taken by WaitAsync.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Matches Code anywhere in the text (%term%); a null or empty search returns every card
        /// type, in no set order.
        /// </summary>
        public static async Task<List<CardType>> GetCardTypesAsync(string searchString)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var sql = "SELECT * FROM CardType";
            var list = new List<string>();
            var args = new List<object>();

            if (!string.IsNullOrEmpty(searchString))
            {
                list.Add("Code LIKE ?");
                args.Add("%" + searchString + "%");
            }

            if (list.Count > 0)
            {
                sql = sql + " WHERE " + string.Join(" AND ", list);
            }

            return await dbConnection.QueryAsync<CardType>(sql, args.ToArray());
        }
    }
}
