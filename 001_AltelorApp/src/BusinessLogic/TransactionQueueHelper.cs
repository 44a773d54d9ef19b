/*
 * Stores pending server operations in a local TransactionQueue table and sends them later. Enqueue
 * adds one Open row per type and target. ExecuteQueueAsync works through the Open rows, oldest
 * first, under an async lock. For each row, the private overload loads the target record and its
 * children from SQLite, sends it to the server and saves the row's new status. A row becomes
 * Posted only after its request completes without throwing; otherwise it stays Open for the next
 * run. GetTransactionQueues lists the rows for display.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nito.AsyncEx;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.Models;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.Core.Functions;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.BusinessLogic
{
    public static class TransactionQueueHelper
    {
        /// <summary>
        /// Serialises whole queue runs, so two overlapping ExecuteQueueAsync calls cannot send the
        /// same Open row twice. Enqueue does not take this lock.
        /// </summary>
        private static readonly AsyncLock SyncObject = new AsyncLock();
        public static async Task Enqueue(TransactionQueueItemType type, int target, string data)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();

            // A new row is added only when no Open row has the same Type and Target. A repeat call
            // while one is still pending is dropped, and its data is dropped with it.
            if ((await dbConnection.QueryAsync<TransactionQueue>($"SELECT * FROM TransactionQueue WHERE Type = ? AND Target= ? AND Status = ?", type, target, PostStatus.Open).ConfigureAwait(false)).Count == 0)
            {
                var transactionQueue = new TransactionQueue()
                {
                    Date = System.DateTime.Now,
                    Type = type,
                    Target = target,
                    Data = data,
                    Status = PostStatus.Open
                };

                await dbConnection.InsertAsync(transactionQueue).ConfigureAwait(false);
            }
        }

        public static async Task ExecuteQueueAsync()
        {
            using (await SyncObject.LockAsync())
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();

                // Rows are read once at the start, ordered by Date, so rows enqueued during the
                // run wait for the next one. Each row's errors are caught in the overload, so one
                // failing row does not stop the rest.
                foreach (var item in await dbConnection.QueryAsync<TransactionQueue>($"SELECT * FROM TransactionQueue WHERE Status = ? ORDER BY Date", PostStatus.Open))
                {
                    await ExecuteQueueAsync(item, dbConnection);
                }
            }
        }

        public static Task<List<TransactionQueue>> GetTransactionQueues(TransactionQueueFilter filter)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();

            var sql = "SELECT * FROM TransactionQueue";

            var whereClauses = new List<string>();
            if (filter == TransactionQueueFilter.Failed)
            {
                // The Failed filter keeps every row whose Status is not 1; any other filter value
                // returns all rows unfiltered.
                whereClauses.Add("Status <> 1");
            }

            if (whereClauses.Count > 0)
            {
                sql = $"{sql} WHERE {string.Join(" AND ", whereClauses)}";
            }

            return dbConnection.QueryAsync<TransactionQueue>(sql);

        }

        private static async Task ExecuteQueueAsync(TransactionQueue transactionQueue, SQLite.SQLiteAsyncConnection dbConnection)
        {
            // Connectivity is checked for each row. If it drops mid-run, the remaining rows return
            // here without being touched, and their saved status and exception are left as they
            // were.
            if (!DeviceHelper.IsConnected)
                return;

            try
            {
                // Each case loads the target by Oid. If the target is missing, no request is sent
                // and the status stays as it was, but the row is still saved below. A type with no
                // case is saved unchanged in the same way.
                switch (transactionQueue.Type)
                {
                    case TransactionQueueItemType.EndSaleShipmentPicking:
                        var saleShipments =
                            await dbConnection.QueryAsync<SaleShipment>("SELECT * FROM SaleShipment WHERE Oid = ?",
                                transactionQueue.Target);

                        var saleShipment =
                            System.Linq.Enumerable.FirstOrDefault(saleShipments);
                        if (saleShipment != null)
                        {
                            saleShipment.Lines = await dbConnection.QueryAsync<SaleShipmentLine>(
                                "SELECT * FROM SaleShipmentLine WHERE SaleShipment = ?", saleShipment.Oid);

                            // Data holds up to three '~'-separated parts. For "A~B~C", A is parsed
                            // as the picking option, B becomes CarrierJSON and C becomes
                            // ConsignmentsJSON. For "A" alone, both JSON values are empty. If A
                            // does not parse, option keeps the enum's default value.
                            var enumValues = transactionQueue.Data.Split('~');
                            System.Enum.TryParse(enumValues[0],
                                out EndSaleShipmentPickingOption
                                    option);

                            var CarrierJSON = (enumValues != null && enumValues.Length > 1) ? enumValues[1] : string.Empty;
                            var ConsignmentsJSON = (enumValues != null && enumValues.Length > 2) ? enumValues[2] : string.Empty;

                            var serviceResponse = await AppServiceHelper.SendAsync<
                                    AppEndSaleShipmentPicking, AppEndSaleShipmentResponse>(
                                    new AppEndSaleShipmentPicking()
                                    {
                                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                                        SaleShipment = saleShipment,
                                        Option = option,
                                        ConsignmentsJSON = ConsignmentsJSON,
                                        CarrierJSON = CarrierJSON
                                    })
                                .ConfigureAwait(false);

                            // Reached only if SendAsync did not throw. The response itself is not
                            // checked.
                            transactionQueue.Status = PostStatus.Posted;
                            await AnalyticsHelper.TrackAppEvent("Shipment Picked",
                                new Dictionary<string, string>
                                {
                                    {
                                        "EndSaleShipmentPickingOption",
                                        option.ToString()
                                    }
                                });
                        }

                        break;
                    case TransactionQueueItemType.EndStockTransferOutPicking:
                        var stockTransfersOut =
                            await dbConnection.QueryAsync<StockTransferOut>(
                                "SELECT * FROM StockTransferOut WHERE Oid = ?",
                                transactionQueue.Target);

                        var stockTransferOut =
                            System.Linq.Enumerable.FirstOrDefault(stockTransfersOut);
                        if (stockTransferOut != null)
                        {
                            // The transfer's lines are loaded from SQLite and attached, so they
                            // are sent with it in a single request.
                            stockTransferOut.Lines = await dbConnection.QueryAsync<StockTransferOutLine>(
                                "SELECT * FROM StockTransferOutLine WHERE StockTransferOut = ?",
                                stockTransferOut.Oid);

                            var serviceResponse = await AppServiceHelper.SendAsync<
                                    AppEndStockTransferOutPicking, bool>(
                                    new AppEndStockTransferOutPicking()
                                    {
                                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                                        StockTransferOut = stockTransferOut
                                    })
                                .ConfigureAwait(false);

                            transactionQueue.Status = PostStatus.Posted;
                            await AnalyticsHelper.TrackAppEvent("Transfer Picked");
                        }

                        break;
                    case TransactionQueueItemType.EndStockPutAway:
                        var purchaseReceipts = await dbConnection.QueryAsync<PurchaseReceipt>("SELECT * FROM PurchaseReceipt WHERE Oid = ?", transactionQueue.Target);

                        var purchaseReceipt = System.Linq.Enumerable.FirstOrDefault(purchaseReceipts);
                        if (purchaseReceipt != null)
                        {
                            // Lines are attached the same way before the receipt is sent.
                            purchaseReceipt.Lines = await dbConnection.QueryAsync<PurchaseReceiptLine>("SELECT * FROM PurchaseReceiptLine WHERE PurchaseReceipt = ?", purchaseReceipt.Oid);

                            await AppServiceHelper.SendAsync<AppEndStockPutAway>(
                                new AppEndStockPutAway()
                                {
                                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                                    PurchaseReceipt = purchaseReceipt
                                }).ConfigureAwait(false);

                            transactionQueue.Status = PostStatus.Posted;
                            await AnalyticsHelper.TrackAppEvent("Stock Put Away");
                        }

                        break;
                    case TransactionQueueItemType.SaveDeliveryLine:
                        var deliveryLine = System.Linq.Enumerable.FirstOrDefault(
                            await dbConnection.QueryAsync<DeliveryLine>("SELECT * FROM DeliveryLine WHERE Oid = ?",
                                transactionQueue.Target));
                        if (deliveryLine != null)
                        {
                            await AppServiceHelper.SendAsync<AppSaveDeliveryLine, AppSaveDeliveryLineResponse>(
                                new AppSaveDeliveryLine()
                                {
                                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                                    DeliveryLine = deliveryLine
                                }).ConfigureAwait(false);
                            transactionQueue.Status = PostStatus.Posted;
                        }

                        break;
                    case TransactionQueueItemType.PostDelivery:
                        var delivery = System.Linq.Enumerable.FirstOrDefault(
                            await dbConnection.QueryAsync<Delivery>("SELECT * FROM Delivery WHERE Oid = ?",
                                transactionQueue.Target));
                        if (delivery != null)
                        {
                            await AppServiceHelper.SendAsync<AppPostDelivery, AppPostDeliveryResponse>(
                                new AppPostDelivery()
                                {
                                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                                    Delivery = delivery
                                }).ConfigureAwait(false);
                            transactionQueue.Status = PostStatus.Posted;
                            await AnalyticsHelper.TrackAppEvent("Delivery Posted");
                        }
                        break;

                    case TransactionQueueItemType.FinaliseServiceCall:
                        var serviceCalls =
                            await dbConnection.QueryAsync<ServiceCall>("SELECT * FROM ServiceCall WHERE Oid = ?",
                                transactionQueue.Target);

                        var serviceCall =
                            System.Linq.Enumerable.FirstOrDefault(serviceCalls);
                        if (serviceCall != null)
                        {
                            // The activity list comes from ServiceCallActivityHelper. Each
                            // activity then receives only the parts with a nonzero used or
                            // back-order quantity, so untouched parts are not sent.
                            serviceCall.Activities =
                                await ServiceCallActivityHelper.GetServiceCallActivitiesAsync(serviceCall).ConfigureAwait(false);
                            foreach (var activity in serviceCall.Activities)
                            {
                                activity.Parts = await
                                    dbConnection.QueryAsync<ServiceCallActivityPart>(
                                        "SELECT * FROM ServiceCallActivityPart WHERE ServiceCallActivity = ? AND (UnitQuantityUsed <> 0 OR BackOrderQuantity <> 0)",
                                        activity.Oid);
                            }

                            // Only meter counts with a nonzero NewCount are sent. Each one gets
                            // its Meter object attached, which is null if FindAsync finds no row
                            // for MeterOid.
                            serviceCall.MeterCounts =
                                await dbConnection.QueryAsync<ServiceCallMeterCount>(
                                    "SELECT * FROM ServiceCallMeterCount WHERE ServiceCall = ? AND NewCount != 0",
                                    serviceCall.Oid);
                            foreach (var meterCount in serviceCall.MeterCounts)
                            {
                                var meter = await dbConnection.FindAsync<Meter>(meterCount.MeterOid);
                                meterCount.Meter = meter;
                            }
                            await AppServiceHelper.SendAsync<
                                    AppFinaliseServiceCall>(
                                    new AppFinaliseServiceCall()
                                    {
                                        RequestHeader = AppServiceHelper.GetRequestHeader(),
                                        ServiceCall = serviceCall
                                    })
                                .ConfigureAwait(false);

                            transactionQueue.Status = PostStatus.Posted;
                            await AnalyticsHelper.TrackAppEvent("Service Call Finalised");
                        }

                        break;

                    case TransactionQueueItemType.UpdateServiceActivity:
                        var serviceActivity = System.Linq.Enumerable.FirstOrDefault(
                            await dbConnection.QueryAsync<ServiceCallActivity>("SELECT * FROM ServiceCallActivity WHERE Oid = ?", transactionQueue.Target));
                        if (serviceActivity != null)
                        {
                            await AppServiceHelper.SendAsync<AppUpdateServiceActivity>(
                                new AppUpdateServiceActivity()
                                {
                                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                                    Activity = serviceActivity
                                }).ConfigureAwait(false);

                            transactionQueue.Status = PostStatus.Posted;
                            await AnalyticsHelper.TrackAppEvent("Service Activity Updated");
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // The row goes back to Open even if the failure came after the send, and the full
                // exception text is kept on it.
                transactionQueue.Status = PostStatus.Open;
                transactionQueue.Exception = ex.ToString();

                // Exceptions that ServiceHelper classes as web exceptions are not reported to
                // analytics; the row is simply retried on the next run.
                if (!ServiceHelper.IsWebException(ex))
                {
                    await AnalyticsHelper.TrackAppException(ex);
                }
            }

            // Runs on every path past the connectivity check: success, a missing target, or a
            // caught error. This saves the status and exception to the row. An error here is not
            // caught and ends the whole queue run.
            await dbConnection.UpdateAsync(transactionQueue);
        }
    }
}
