/*
 * Downloads notes changed since NotesLastUpdated into the local Note table and reads product notes
 * back. DownloadAsync returns silently unless the device is connected and the gate is taken within
 * TimeoutMaxWait. It then sends the request only when forced or when the refresh interval has
 * passed since NotesLastRefreshed. It stores live notes, deletes flagged ones and advances
 * NotesLastUpdated to its start time. Errors are shown, not thrown, and once the gate is taken the
 * finally block releases it on every path.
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
    public static class NoteHelper
    {
        #region Fields

        /// <summary>
        /// Lets only one note download run at a time; not tied to a thread, so it can be released
        /// after an await.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim DownloadGate = new System.Threading.SemaphoreSlim(1, 1);

        #endregion Fields

        #region Methods

        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator,
            bool hideLoadingIndicatorWhenDone = true)
        {
            // The gate is not owned by a thread. Release in the finally is reached only after this
            // succeeds, because the early return comes before the try.
            if (!DeviceHelper.IsConnected || !await DownloadGate.WaitAsync(SettingHelper.TimeoutMaxWait))
                return;

            try
            {
                // Captured before the request, so notes that change while it runs are asked for
                // again next time.
                DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                var dbConnection = DatabaseHelper.GetAsyncConnection();

                var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "NotesLastUpdated");
                var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting);

                var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "NotesLastRefreshed");

                if (forceFresh || lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) <= DateTime.Now)
                {
                    // Set before the request, so a failed request still postpones the next
                    // unforced download by one interval.
                    await SettingHelper.SetAsync(dbConnection, "NotesLastRefreshed", DateTime.Now.ToString());

                    if (loadingIndicator)
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.ShowLoading("Downloading notes...", AltelorApplication.DefaultMaskType);
                    }

                    var response =
                        await AppServiceHelper.SendAsync<AppGetNotes, AppGetNotesResponse>(
                            new AppGetNotes { RequestHeader = AppServiceHelper.GetRequestHeader(), LastUpdated = lastUpdated });

                    // A null response or list skips both the writes and the stamp update below.
                    if (response?.Notes != null)
                    {
                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Notes.Where(l => !l.IsDeleted));

                        // Delete records with IsDeleted = true
                        foreach (var theDeletedNote in response.Notes.Where(l => l.IsDeleted))
                        {
                            await dbConnection.DeleteAsync(theDeletedNote);
                        }
                    }

                    // The stamp moves forward only when a download actually ran and brought a
                    // list.
                    if (setting != null && response?.Notes != null)
                    {
                        setting.Value = localTime.ToString();
                        await SettingHelper.SetAsync(setting);
                    }
                }
            }
            catch (Exception ex)
            {
                // Hidden here even when hideLoadingIndicatorWhenDone is false, so an error never
                // leaves the indicator showing.
                UserDialogs.Instance.HideLoading();
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                // With false, a successful run leaves the indicator up for whatever the caller
                // does next.
                if (hideLoadingIndicatorWhenDone)
                {
                    UserDialogs.Instance.HideLoading();
                }
                DownloadGate.Release();
            }
        }

        public static async Task<List<Note>> GetProductNotes(Product product)
        {
            // Builds SELECT * FROM Note WHERE TargetType = ? AND TargetKey=?, binding TargetType
            // to 21 and TargetKey to the product's Oid.
            var query = string.Format("SELECT * FROM {0} WHERE {1}"
                                     , "Note"
                                     , "TargetType = ? AND TargetKey=?");

            return await DatabaseHelper.GetAsyncConnection().QueryAsync<Note>(query, 21, product.Oid);
        }

        #endregion Methods
    }
}
