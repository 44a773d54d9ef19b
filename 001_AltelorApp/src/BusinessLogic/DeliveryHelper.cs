/*
 * Syncs deliveries and their lines from the server into local tables and reads open work back out.
 * DownloadAsync sends the watermark and the Oids of every open or in-progress local delivery. It
 * writes the received deliveries and their undelivered lines. On a delta pass it also prunes lines
 * and deliveries the server marks gone, then advances the watermark. A semaphore keeps downloads
 * from overlapping. The read methods return the open deliveries and a delivery's lines, each line
 * pointed back at its delivery.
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
    public static class DeliveryHelper
    {
        private static readonly System.Threading.SemaphoreSlim SyncSemaphore = new System.Threading.SemaphoreSlim(1, 1);

        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            // A forced call goes ahead even when DeviceHelper.IsConnected is false; an unforced
            // one needs a connection.
            if (forceFresh || DeviceHelper.IsConnected)
            {
                // Waits up to SettingHelper.TimeoutMaxWait for a running download to finish; on
                // timeout nothing runs and nothing is released.
                if (await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
                {
                    try
                    {
                        var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                        var dbConnection = DatabaseHelper.GetAsyncConnection();

                        var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "DeliveryLastUpdated");
                        var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                        var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "DeliveryLastRefreshed");
                        // Throttled by ShortDataRefreshInterval rather than DataRefreshInterval,
                        // and a missing watermark does not by itself force a request.
                        if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.ShortDataRefreshInterval) > DateTime.Now))
                        {
                            await SettingHelper.SetAsync(dbConnection, "DeliveryLastRefreshed", DateTime.Now.ToString());

                            if (loadingIndicator)
                            {
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.ShowLoading("Downloading deliveries...", AltelorApplication.DefaultMaskType);
                            }

                            // Collects the Oids of all local open or in-progress deliveries for
                            // every user (-1), which are sent as Keys with the request.
                            var local = await GetDeliveriesAsync(-1);
                            var getDeliverys = new AppGetDeliveries
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                LastUpdated = lastUpdated,
                                Keys = local.Select(d => d.Oid).ToList()
                            };

                            var response = await AppServiceHelper.SendAsync<AppGetDeliveries, AppGetDeliveriesResponse>(getDeliverys);
                            if (response?.Deliveries != null)
                            {
                                await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Deliveries.Where(l => !l.IsDeleted));

                                // Lines are handled for every received delivery, including ones
                                // flagged deleted.
                                foreach (var delivery in response.Deliveries)
                                {
                                    if (delivery.Lines != null)
                                    {
                                        foreach (var line in delivery.Lines)
                                        {
                                            // Only undelivered lines are written. A received line
                                            // marked delivered is neither written nor pruned, so
                                            // any local copy keeps its earlier state.
                                            if (!line.IsDelivered)
                                            {
                                                await dbConnection.InsertOrReplaceAsync(line);
                                            }
                                        }

                                        if (lastUpdated != DateTime.MinValue)
                                        {
                                            var list = await GetDeliveryLinesAsync(delivery);

                                            foreach (var l in list.Where(l => !delivery.Lines.Select(r => r.Oid).Contains(l.Oid)))
                                            {
                                                await dbConnection.DeleteAsync(l);
                                            }
                                        }
                                    }
                                }

                                // Deleted deliveries are removed by primary key only on a delta
                                // pass; with no watermark they are just not written.
                                if (lastUpdated != DateTime.MinValue)
                                {
                                    foreach (var o in response.Deliveries.Where(l => l.IsDeleted))
                                    {
                                        await dbConnection.DeleteAsync(o);
                                    }
                                }
                            }

                            if (setting != null && response?.Deliveries != null)
                            {
                                setting.Value = localTime.ToString();
                                await SettingHelper.SetAsync(setting);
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
                        if (hideLoadingIndicatorWhenDone)
                        {
                            UserDialogs.Instance.HideLoading();
                        }
                        SyncSemaphore.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Returns open or in-progress deliveries ordered by Date, for one AssignedTo user or, with
        /// -1, for all users. Only five columns are selected, so other Delivery properties keep
        /// their defaults.
        /// </summary>
        public static Task<List<Delivery>> GetDeliveriesAsync(int user)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var sql = user != -1
                ? $"SELECT Oid, TransactionNumber, TransactionTypeCode, Status, Date FROM Delivery WHERE AssignedTo={user} and (Status='Open' or Status='InProgress') ORDER BY Date"
                : $"SELECT Oid, TransactionNumber, TransactionTypeCode, Status, Date FROM Delivery WHERE (Status='Open' or Status='InProgress') ORDER BY Date";

            return dbConnection.QueryAsync<Delivery>(sql);
        }

        /// <summary>
        /// A null delivery yields an empty list. Lines are ordered by LineNumber then Oid, so ties
        /// keep a stable order, and each has Delivery set to the passed object.
        /// </summary>
        public static async Task<List<DeliveryLine>> GetDeliveryLinesAsync(Delivery delivery)
        {
            var deliveryLines = new List<DeliveryLine>();

            var dbConnection = DatabaseHelper.GetAsyncConnection();
            if (delivery != null)
            {
                deliveryLines = await dbConnection.QueryAsync<DeliveryLine>("SELECT * FROM DeliveryLine WHERE Delivery = ? ORDER BY LineNumber, Oid;", delivery.Oid);

                foreach (var deliveryLine in deliveryLines)
                {
                    deliveryLine.Delivery = delivery;
                }
            }

            return deliveryLines;
        }

        /// <summary>
        /// Same as GetDeliveryLinesAsync, but returns only lines whose IsDelivered is false.
        /// </summary>
        public static async Task<List<DeliveryLine>> GetOutstandingDeliveryLinesAsync(Delivery delivery)
        {
            var deliveryLines = new List<DeliveryLine>();

            var dbConnection = DatabaseHelper.GetAsyncConnection();
            if (delivery != null)
            {
                deliveryLines = await dbConnection.QueryAsync<DeliveryLine>("SELECT * FROM DeliveryLine WHERE Delivery = ? AND IsDelivered = ? ORDER BY LineNumber, Oid;", delivery.Oid, false);

                foreach (var deliveryLine in deliveryLines)
                {
                    deliveryLine.Delivery = delivery;
                }
            }

            return deliveryLines;
        }
    }
}
