/*
 * Downloads users from the server into the local User table and keeps the logged user's key in the
 * Setting table. DownloadAsync follows the same order as the site download, with its own semaphore
 * and the UserLastRefreshed and UserLastUpdated settings: wait for the slot, throttle by
 * DataRefreshInterval, send the watermark, upsert live rows, delete flagged ones and then advance
 * the watermark. SetLoggedUserAsync writes the LoggedUser setting that GetUser later parses.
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
    /// Keeps the local User table in step with the server and remembers the logged user.
    /// </summary>
    public static class UserHelper
    {
        /// <summary>
        /// Count 1 and shared by every DownloadAsync call here; a site download can run alongside.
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
                    // Taken before the request; saved as UserLastUpdated only when the response
                    // carries a Users list.
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "UserLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "UserLastRefreshed");
                    // Downloads when forced or when the last refresh plus DataRefreshInterval
                    // minutes is not later than now; a refresh at 09:00 with 15 minutes allows the
                    // next download at 09:15.
                    if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                    {
                        // Written before the request, so an error still delays the next unforced
                        // download by a full interval.
                        await SettingHelper.SetAsync(dbConnection, "UserLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            // Clears any indicator an earlier step left open before showing this
                            // one.
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading users...", AltelorApplication.DefaultMaskType);
                        }

                        var getUsers = new AppGetUsers
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        };

                        var response = await AppServiceHelper.SendAsync<AppGetUsers, AppGetUsersResponse>(getUsers);
                        if (response?.Users != null)
                        {
                            // The upsert runs in one transaction; the deletions that follow are
                            // separate calls by primary key.
                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Users.Where(l => !l.IsDeleted));

                            foreach (var o in response.Users.Where(l => l.IsDeleted))
                            {
                                await dbConnection.DeleteAsync(o);
                            }
                        }

                        // Without a Users list the watermark stays, so the next request covers the
                        // same span again.
                        if (setting != null && response?.Users != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Closes the indicator whatever hideLoadingIndicatorWhenDone says.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Runs only when the slot was taken, so an exception cannot leave later
                    // downloads waiting.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// The user stored by SetLoggedUserAsync, or null when nobody is logged on.
        /// </summary>
        public static async Task<User> GetUser()
        {
            var setting = await SettingHelper.GetAsync("LoggedUser");
            // A missing setting or a non-numeric value gives null without a query; "12" loads the
            // User row with key 12.
            return int.TryParse(setting?.Value, out int oid) ? await DatabaseHelper.GetObjectByKey<User>(DatabaseHelper.GetAsyncConnection(), oid) : null;
        }

        public static Task SetLoggedUserAsync(string userOid)
        {
            // Stored as given; a value that does not parse as an integer reads back from GetUser
            // as nobody.
            return SettingHelper.SetAsync(DatabaseHelper.GetAsyncConnection(), "LoggedUser", userOid);
        }

        public static Task<List<User>> GetUsers()
        {
            // Reads only the local table, sorted by UserName, so it shows what the last download
            // stored.
            return DatabaseHelper.GetAsyncConnection().Table<User>().OrderBy(u => u.UserName).ToListAsync();
        }
    }
}
