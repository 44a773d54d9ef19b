/*
 * Syncs the local Person table with the app service and looks people up by card, id or sales flag.
 * DownloadAsync takes the semaphore, then loops over attempts. A MinValue stamp empties the table
 * and bulk-inserts every live person, while later syncs upsert changes and delete flagged rows.
 * Cancellations and socket failures are retried up to three more times, and other errors are
 * rethrown at once. retryCount serves both as the loop exit and as the signal that releases the
 * semaphore. The lookups read only local rows.
 */
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Altelor.App.BusinessLogic
{
    public static class PersonHelper
    {
        #region Fields

        /// <summary>
        /// Allows one person download at a time. A caller with no connection, or one that cannot
        /// get the semaphore within TimeoutMaxWait, returns without downloading.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim SyncSemaphore = new System.Threading.SemaphoreSlim(1, 1);

        #endregion Fields

        #region Methods

        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator,
            bool hideLoadingIndicatorWhenDone = true)
        {
            if (!DeviceHelper.IsConnected || !await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
                return;

            // Counts transient failures. int.MaxValue marks a finished run, so it ends the loop
            // and triggers the release in finally.
            int retryCount = 0;

            do
            {
                try
                {
                    DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                    var dbConnection = DatabaseHelper.GetAsyncConnection();

                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "PersonLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting);
                    // When the stamp is MinValue the table is emptied first, because the full
                    // download below uses InsertAllAsync, which does not overwrite stored rows.
                    if (lastUpdated == DateTime.MinValue)
                    {
                        await dbConnection.DeleteAllAsync<Person>();
                    }


                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection,
                        "PersonLastRefreshed");

                    // retryCount > 0 is needed because PersonLastRefreshed was already set on the
                    // failed pass. Without it, a retry would find the interval unmet and skip the
                    // download.
                    if (forceFresh || retryCount > 0 || lastUpdated == DateTime.MinValue || lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) <= DateTime.Now)
                    {
                        await SettingHelper.SetAsync(dbConnection, "PersonLastRefreshed", DateTime.Now.ToString());

                        if (loadingIndicator)
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading contacts...", AltelorApplication.DefaultMaskType);
                        }

                        var response =
                            await AppServiceHelper.SendAsync<AppGetPersons, AppGetPersonsResponse>(new AppGetPersons
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                LastUpdated = lastUpdated
                            });

                        if (response?.People != null)
                        {
                            // On this path the table was just emptied, so a plain insert is used
                            // and people flagged as deleted are simply left out.
                            if (lastUpdated == DateTime.MinValue)
                            {
                                await dbConnection.InsertAllAsync(response.People.Where(l => !l.IsDeleted));
                            }
                            else
                            {
                                await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.People.Where(l =>
                                    !l.IsDeleted));

                                // Delete records with IsDeleted = true
                                foreach (var theDeletedPerson in response.People.Where(l => l.IsDeleted))
                                {
                                    await dbConnection.DeleteAsync(theDeletedPerson);
                                }
                            }
                        }

                        if (setting != null && response?.People != null)
                        {
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                    // Reached only when the pass did not throw, including when no download was
                    // due.
                    retryCount = int.MaxValue;
                }
                catch (Exception ex)
                {
                    // A transient error is a cancellation or an inner exception whose text
                    // mentions SocketException. With retryCount at 3, a fourth failure makes it 4,
                    // so the error is rethrown and finally releases the semaphore.
                    if (ex is OperationCanceledException || ex.InnerException?.ToString().Contains("SocketException") == true)
                    {
                        retryCount++;
                        if (retryCount > 3)
                        {
                            UserDialogs.Instance.HideLoading();
                            throw;
                        }
                    }
                    else
                    {
                        // Other errors end the loop at once. int.MaxValue makes finally release
                        // the semaphore before the rethrow leaves.
                        UserDialogs.Instance.HideLoading();
                        retryCount = int.MaxValue;
                        throw;
                    }
                }
                finally
                {
                    if (hideLoadingIndicatorWhenDone)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // Released only on the pass that ends the loop, so retries run while the
                    // lock is still held.
                    if (retryCount > 3)
                        SyncSemaphore.Release();
                }
            } while (retryCount <= 3);
        }

        /// <summary>
        /// Returns people on the card with a non-empty Name, limited to sales people when isSale is
        /// true, sorted by Name in memory.
        /// </summary>
        public static async Task<List<Person>> GetDeliveryCardPerson(int card, bool isSale)
        {
            var query = DatabaseHelper.GetAsyncConnection().Table<Person>().Where(person => person.Card == card && !string.IsNullOrEmpty(person.Name));
            if (isSale)
            {
                query= query.Where(person => person.IsSales);
            }

            return (await query.ToListAsync()).OrderBy(person => person.Name).ToList();
        }

        public static async Task<int> GetPersonNewId()
        {
            // Locally created people get negative ids: the next one is one below the lowest
            // stored negative id, so with -1 and -2 stored this returns -3.
            var lowest = await DatabaseHelper.GetAsyncConnection().Table<Person>().Where(person => person.Oid < 0).OrderBy(person => person.Oid).FirstOrDefaultAsync();
            // With no negative ids stored, lowest is null and the result is -1.
            return (lowest?.Oid ?? 0) - 1;
        }

        public static async Task<List<Person>> GetPersonsByCardAsync(int key)
        {
            // Returns every person whose Card equals key, sorted by Name.
            return await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<Person>("SELECT * FROM Person WHERE Card=?  ORDER BY Name", key);

        }

        public static async Task<Person> GetPersonByCardAsync(int key)
        {
            // Gets the first sales person on the card, or null. The query sets no order, so with
            // several matches the one returned is not fixed.
            AsyncTableQuery<Person> query = DatabaseHelper.GetAsyncConnection()
                                .Table<Person>()
                                .Where(person => person.Card == key && person.IsSales);

            return await query.FirstOrDefaultAsync();

        }

        public static async Task<Person> GetPersonByIdAsync(int oid)
        {
            AsyncTableQuery<Person> query = DatabaseHelper.GetAsyncConnection()
                        .Table<Person>()
                        .Where(person => person.Oid == oid);

            // Null when no person has that Oid.
            return await query.FirstOrDefaultAsync();
        }

        #endregion Methods
    }
}
