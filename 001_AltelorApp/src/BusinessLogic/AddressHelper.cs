/*
 * Keeps the local Address table in step with the server and reads addresses back out of it.
 * DownloadAsync lets one sync run at a time through a single-slot semaphore and skips work when
 * the last refresh is recent. It requests only changes since a stored timestamp, or everything
 * when there is none, and applies the inserts, replaces and deletes. Cancellations and socket
 * failures are retried; other errors are rethrown at once. The query methods read from the same
 * database, and NavigateToAddress passes one address to the device's map app for driving
 * directions.
 */
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Altelor.App.BusinessLogic
{
    public static class AddressHelper
    {
        /// <summary>
        /// Shared by all callers; taken in DownloadAsync before the loop and released in its
        /// finally once the loop is finished.
        /// </summary>
        private static readonly SemaphoreSlim SyncSemaphore = new SemaphoreSlim(1, 1);

        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            // Offline, or when the semaphore wait times out, the method returns without
            // downloading and without an error.
            if (DeviceHelper.IsConnected)
            {
                if (await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
                {
                    // The counter also drives the loop. Values 0 to 3 allow another attempt, and
                    // int.MaxValue marks the loop as finished after a success, a throttled skip or
                    // a fatal error.
                    int retryCout = 0;
                    do
                    {
                        try
                        {
                            // Captured before the request and stored only after it succeeds, so
                            // the next LastUpdated is no later than the moment this download
                            // began.
                            DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                            var dbConnection = DatabaseHelper.GetAsyncConnection();

                            var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "AddressLastUpdated");
                            // A value of DateTime.MinValue marks a first or reset sync, which
                            // clears the table and loads everything.
                            DateTime lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                            // A forced call or a retry skips the throttle check and stamps the
                            // refresh time straight away. This key string must stay identical in
                            // all three places it is used.
                            if (forceFresh || retryCout > 0)
                            {
                                await SettingHelper.SetAsync(dbConnection, "AdressesLastRefreshed", DateTime.Now.ToString());
                            }
                            else
                            {
                                DateTime lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "AdressesLastRefreshed");
                                // When not forced, the download is skipped if the last refresh is
                                // within DataRefreshInterval minutes. The continue then ends
                                // the loop.
                                if (!(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                                {
                                    await SettingHelper.SetAsync(dbConnection, "AdressesLastRefreshed", DateTime.Now.ToString());
                                }
                                else
                                {
                                    retryCout = int.MaxValue;
                                    continue;
                                }
                            }

                            if (lastUpdated == DateTime.MinValue)
                            {
                                // The table is emptied before the request is sent. If every
                                // attempt then fails, the table stays empty until a later download
                                // succeeds.
                                await dbConnection.DeleteAllAsync<Address>();
                            }

                            if (loadingIndicator)
                            {
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.ShowLoading("Downloading addresses...", AltelorApplication.DefaultMaskType);
                            }

                            var response = await AppServiceHelper.SendAsync<AppGetAddresses, AppGetAddressesResponse>(new AppGetAddresses
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                LastUpdated = lastUpdated
                            });

                            if (response?.Addresses != null)
                            {
                                if (lastUpdated == DateTime.MinValue)
                                {
                                    // Plain inserts are enough because the table was just emptied.
                                    // The true argument runs the whole batch in one transaction.
                                    await dbConnection.InsertAllAsync(response.Addresses.Where(l => !l.IsDeleted), true);
                                }
                                else
                                {
                                    // Incremental sync: changed rows are upserted and rows the
                                    // server flags as deleted are removed by primary key.
                                    await dbConnection.InsertOrReplaceAllAsync(response.Addresses.Where(l => !l.IsDeleted));
                                    foreach (Address item in response.Addresses.Where(l => l.IsDeleted))
                                    {
                                        await dbConnection.DeleteAsync(item);
                                    }
                                }
                            }

                            // The stored timestamp moves forward only when an Addresses list came
                            // back. A null response leaves it unchanged, so the next call repeats
                            // the same request.
                            if (setting != null && response?.Addresses != null)
                            {
                                setting.Value = localTime.ToString();
                                await SettingHelper.SetAsync(setting);
                            }
                            retryCout = int.MaxValue;
                        }
                        catch (Exception ex)
                        {
                            // Only cancellation, or an inner exception whose text mentions
                            // SocketException, is retried. From a count of 0, failures take it to
                            // 1, 2 and 3, each followed by another pass; the fourth failure makes
                            // it 4 and rethrows. That allows four attempts in all. Any other
                            // exception ends the loop and rethrows at once.
                            if (ex is OperationCanceledException || ex.InnerException?.ToString().Contains("SocketException") == true)
                            {
                                retryCout++;
                                if (retryCout > 3)
                                {
                                    UserDialogs.Instance.HideLoading();
                                    throw;
                                }
                            }
                            else
                            {
                                UserDialogs.Instance.HideLoading();
                                retryCout = int.MaxValue;
                                throw;
                            }
                        }
                        finally
                        {
                            // With the flag false, a successful run leaves the indicator showing.
                            // The rethrow paths hide it themselves before throwing.
                            if (hideLoadingIndicatorWhenDone) UserDialogs.Instance.HideLoading();
                            // finally runs on every pass, including retries. The lock is released
                            // once the loop ends, even when the exception is rethrown.
                            if (retryCout > 3) SyncSemaphore.Release();
                        }
                    } while (retryCout <= 3);
                }
            }
        }

        public static async Task<List<Address>> GetAddressByCardAsync(int card)
        {
            // The card value is bound as a query parameter, and the results come back sorted by
            // Name.
            return await DatabaseHelper.GetAsyncConnection().QueryAsync<Address>("SELECT * FROM Address WHERE Card= ?  ORDER BY Name", card);
        }

        public static async Task<List<Address>> GetAddressByIdAsync(int addressOid)
        {
            // Returns a list that holds every match, or none, rather than a single address.
            return (await DatabaseHelper.GetAsyncConnection().Table<Address>().Where(address => address.Oid == addressOid).ToListAsync()).ToList();
        }

        public static async Task<List<Address>> GetDeliveryCardAddress(int card)
        {
            // Card and IsDelivery are filtered in the query; the sort by Name happens in memory
            // after the rows are loaded.
            return (await DatabaseHelper.GetAsyncConnection().Table<Address>().Where(address => address.Card == card && address.IsDelivery == true).ToListAsync()).OrderBy(address => address.Name).ToList();
        }

        public static async Task NavigateToAddress(Address address)
        {
            string street = address.Street1;
            if (!string.IsNullOrEmpty(address.Street2))
            {
                street += ", " + address.Street2;
            }
            if (!string.IsNullOrEmpty(address.Street3))
            {
                street += ", " + address.Street3;
            }
            if (!string.IsNullOrEmpty(address.Street4))
            {
                street += ", " + address.Street4;
            }
            // The country is always set to Australia, whatever the address holds.
            var placemark = new Placemark
            {
                Thoroughfare = street,
                Locality = address.Suburb,
                AdminArea = address.State,
                PostalCode = address.PostCode,
                CountryName = "Australia"
            };
            var options = new MapLaunchOptions { Name = address.Name, NavigationMode = NavigationMode.Driving };

            await Map.OpenAsync(placemark, options);
        }
    }
}
