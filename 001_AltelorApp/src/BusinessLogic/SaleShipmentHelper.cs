/*
 * Keeps a local SQLite copy of sale shipments and their lines in step with a web service, and
 * reads them back for picking screens. DownloadAsync runs one sync at a time behind a single-slot
 * semaphore. It fetches shipments changed since a stored timestamp and either rebuilds both tables
 * or merges the changes, skipping shipments posted locally and resetting partial pick counts. The
 * query methods select open or backordered shipments by search text, picker and picking status,
 * and load lines with their product, unit and location attached. EndPicking marks a shipment
 * picked locally, then queues and runs the server operation through the transaction queue.
 */
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class SaleShipmentHelper
    {
        /// <summary>
        /// With a count of one, only one DownloadAsync call holds the semaphore at a time; any
        /// other call waits for it.
        /// </summary>
        private static readonly SemaphoreSlim SyncSemaphore = new SemaphoreSlim(1, 1);

        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool fullRefresh, 
            bool hideLoadingIndicatorWhenDone = true)
        {
            // A forced call goes ahead even when the device reports no connection; an unforced one
            // quietly does nothing offline.
            if (!forceFresh && !DeviceHelper.IsConnected) return;

            // If the wait times out, the method returns without syncing and without releasing,
            // since it never acquired the slot.
            if (await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
            {
                try
                {
                    // Taken before the request is sent and saved as the next lastUpdated only at
                    // the end, after the response has been processed.
                    var downloadStarted = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                    var connection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(connection, "SaleShipmentLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(connection, setting, fullRefresh);

                    // Delete all locally downloaded items if fullRefresh is requested
                    if (lastUpdated == DateTime.MinValue)
                    {
                        // Both tables are emptied so the plain inserts of the full download below
                        // cannot collide with existing rows; any local pick progress is discarded.
                        await connection.DeleteAllAsync<SaleShipmentLine>();
                        await connection.DeleteAllAsync<SaleShipment>();
                    }

                    // Only refresh from the web if the refresh interval has passed
                    var lastRefreshed = await SettingHelper.GetDateTimeAsync(connection, "SaleShipmentLastRefreshed");
                    // Example: with an interval of 5 minutes and a last refresh at 10:00, an
                    // unforced incremental call at 10:03 returns here and one at 10:05 continues.
                    // Returning inside try still runs the finally block, so the semaphore is
                    // released.
                    if (!(forceFresh || lastUpdated == DateTime.MinValue || lastRefreshed.AddMinutes(SettingHelper.ShortDataRefreshInterval) <= DateTime.Now))
                        return;

                    // Record refresh action
                    await SettingHelper.SetAsync(connection, "SaleShipmentLastRefreshed", DateTime.Now.ToString());

                    // Download from the web
                    if (loadingIndicator)
                    {
                        // Hiding first replaces any indicator a caller already shows with this
                        // message.
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.ShowLoading("Downloading sale shipments...", AltelorApplication.DefaultMaskType);
                    }
                    var response = await AppServiceHelper.SendAsync<AppGetSaleShipments, AppGetSaleShipmentsResponse>(
                        new AppGetSaleShipments
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        }
                        
                    );

                    // When the response or its list is null, nothing is written and the timestamp
                    // is not advanced, so the next call asks for the same window again.
                    if (response?.SaleShipments != null)
                    {
                        // Shipments flagged as deleted are skipped, and lines are inserted only
                        // for the shipments that are kept.
                        if (lastUpdated == DateTime.MinValue)
                        {
                            // full download, just save everything
                            await connection.InsertAllAsync(response.SaleShipments.Where(l => !l.IsDeleted));
                            foreach (var shipment in response.SaleShipments.Where(l => !l.IsDeleted))
                            {
                                if (shipment.Lines != null)
                                    await connection.InsertAllAsync(shipment.Lines.Select(l => l));
                            }
                        }
                        else
                        {
                            // incremental update

                            foreach (var shipment in response.SaleShipments.Where(l => !l.IsDeleted))
                            {

                                // The local copy is read before it is overwritten because its
                                // status decides whether to skip it and whether to reset pick
                                // counts below.
                                var currentLocalShipment = await connection.Table<SaleShipment>()
                                    .Where(s => s.Oid == shipment.Oid)
                                    .FirstOrDefaultAsync();

                                // leave it alone if it has already been shipped locally
                                if (currentLocalShipment != null && currentLocalShipment.PickingStatus == PickingStatus.Posted)
                                {
                                    // A shipment posted locally keeps its local row and lines; the
                                    // server's version is ignored entirely.
                                    continue;
                                }

                                // The whole row is replaced, so local values such as PickingStatus
                                // take the server's values from here on.
                                await connection.InsertOrReplaceAsync(shipment);
                                if (shipment.Lines != null)
                                    await DatabaseHelper.InsertOrReplaceAllAsync(connection, shipment.Lines.Select(l => l));


                                // delete any lines locally that are no longer on the server
                                if (shipment.Lines != null)
                                {
                                    // A null Lines list deletes nothing, while an empty list
                                    // matches every local line of the shipment, so all of them are
                                    // deleted.
                                    var downloadedLines = shipment.Lines.Select(l => l.Oid);
                                    var lines = await connection.Table<SaleShipmentLine>()
                                        .Where(l => l.SaleShipmentOid == shipment.Oid && !downloadedLines.Contains(l.Oid))
                                        .ToListAsync();
                                    if (lines != null)
                                        foreach (var line in lines)
                                        {
                                            await connection.DeleteAsync(line);
                                        }
                                }


                                // reset the scan and pick quantities of shipments that are still being picked locally
                                if (currentLocalShipment != null && currentLocalShipment.PickingStatus != PickingStatus.Picked)
                                {
                                    // This runs only for shipments that already existed locally
                                    // and are not marked Picked, and it reads the lines after the
                                    // replace above. Example: with 10 shipped, a line showing 4
                                    // picked is reset to 0, while lines showing 0 or 10 are left
                                    // alone.
                                    var dbLines = await connection.Table<SaleShipmentLine>()
                                        .Where(l => l.SaleShipmentOid == shipment.Oid && 
                                        ((l.EachQuantityScanned > 0 && l.EachQuantityScanned != l.EachQuantityShipped) ||
                                        (l.EachQuantityPicked > 0 && l.EachQuantityPicked != l.EachQuantityShipped))).ToListAsync();
                                    if(dbLines != null)
                                    {
                                        var hasChanges = false;
                                        foreach (var line in dbLines)
                                        {
                                            line.EachQuantityScanned = 0;
                                            line.EachQuantityPicked = 0;
                                            await connection.InsertOrReplaceAsync(line);
                                            hasChanges = true;
                                        }

                                        // The status goes back to Picking only if at least one
                                        // line was reset. Otherwise the server status stands.
                                        if (hasChanges == true)
                                        {
                                            // This overrides the status written at the earlier
                                            // replace, so the shipment is saved again.
                                            shipment.PickingStatus = PickingStatus.Picking;
                                            await connection.InsertOrReplaceAsync(shipment);
                                        }
                                    }
                                }
                            }

                            

                            // remove deleted ones
                            var removed = response.SaleShipments.Where(l => l.IsDeleted);
                            // DeleteAsync removes only the shipment row, by its primary key; its
                            // rows in SaleShipmentLine are not touched here.
                            foreach (var shipment in removed)
                            {
                                await connection.DeleteAsync(shipment);
                            }
                        }

                    }

                    // The timestamp moves forward only after a non-null list was processed without
                    // an exception.
                    if (setting != null && response?.SaleShipments != null)
                    {
                        setting.Value = downloadStarted.ToString();
                        await SettingHelper.SetAsync(setting);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is shown and not rethrown, so callers see the download finish
                    // normally.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    // Passing false lets a caller keep the indicator up for further work; the
                    // error path above hides it regardless.
                    if (hideLoadingIndicatorWhenDone) UserDialogs.Instance.HideLoading();
                    // Release sits inside the successful-wait branch, so it is paired with exactly
                    // one acquired slot.
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Matches on Oid alone, with no status filter, and yields null when no row exists.
        /// </summary>
        public static async Task<SaleShipment> GetDeliverySaleShipmentsAsync(int saleShipment)
        {
            return await DatabaseHelper.GetAsyncConnection().Table<SaleShipment>()
                .Where(saleshipment => saleshipment.Oid == saleShipment).FirstOrDefaultAsync();
        }

        /// <summary>
        /// A null shipment does nothing. The local Picked status is saved before queueing, so it
        /// survives a failed queue run. A later DownloadAsync also skips its pick-count reset for
        /// shipments marked Picked. Exceptions propagate after the indicator is hidden.
        /// </summary>
        public static async Task EndPicking(SaleShipment saleShipment, string data)
        {
            if (saleShipment != null)
            {
                try
                {
                    UserDialogs.Instance.ShowLoading("Submitting...", AltelorApplication.DefaultMaskType);
                    saleShipment.PickingStatus = PickingStatus.Picked;
                    await SaleShipmentHelper.InsertOrReplaceAsync(saleShipment);

                    // Add confirm picking operation to the TransactionQueue
                    await TransactionQueueHelper.Enqueue(TransactionQueueItemType.EndSaleShipmentPicking, saleShipment.Oid, data);
                    await TransactionQueueHelper.ExecuteQueueAsync();
                }
                finally
                {
                    UserDialogs.Instance.HideLoading();
                }
            }

        }

        /// <summary>
        /// The status condition is always present, so the WHERE clause is always added. Search text
        /// is passed as a parameter, so "123" becomes "%123%". Enum values and the operator are
        /// written into the SQL as integers. A filter value not listed in the switch adds no
        /// condition.
        /// </summary>
        public static async Task<List<SaleShipment>> GetSaleShipmentsAsync(SaleShipmentPickingFilter filter, 
            string searchString, int @operator)
        {
            var connection = DatabaseHelper.GetAsyncConnection();
                                        
            var querStr = $"SELECT * FROM SaleShipment";
            var listFilter = new List<string> { $"(Status = {(int)SaleShipmentStatus.Open} or Status = {(int)SaleShipmentStatus.Backorder})" };
            var queryArgs = new List<object>();
            
            if (!string.IsNullOrEmpty(searchString))
            {
                listFilter.Add("TransactionNumber LIKE ?");
                queryArgs.Add($"%{searchString}%");
            }

            switch (filter)
            {
                case SaleShipmentPickingFilter.AssignedToMe:
                    listFilter.Add($"Picker = {@operator} AND PickingStatus <>{(int)PickingStatus.Picked}");
                    break;

                case SaleShipmentPickingFilter.Unassigned:
                    // A shipment with no picker is one whose Picker is NULL or -1.
                    listFilter.Add($"(Picker IS NULL OR Picker = -1) AND PickingStatus <>{(int)PickingStatus.Picked}");
                    break;

                case SaleShipmentPickingFilter.Picked:
                    listFilter.Add($"PickingStatus ={(int)PickingStatus.Picked}");
                    break;
            }

            if (listFilter.Count > 0)
            {
                querStr = $"{querStr} WHERE {string.Join(" AND ", listFilter)}";
            }
            // Higher PriorityType comes first, then the oldest date, then the transaction number.
            querStr = $"{querStr} ORDER BY PriorityType DESC, Date ASC, TransactionNumber ASC";

            return await connection.QueryAsync<SaleShipment>(querStr, queryArgs.ToArray());
        }

        /// <summary>
        /// The scanned value must equal TransactionNumber exactly, and only open or backordered
        /// shipments match; otherwise the result is null.
        /// </summary>
        public static async Task<SaleShipment> GetScannedSaleShipmentAsync(int scanText)
        {
            return await DatabaseHelper.GetAsyncConnection().Table<SaleShipment>()
            .Where(s => (s.Status == SaleShipmentStatus.Open || s.Status == SaleShipmentStatus.Backorder) &&
            s.TransactionNumber == scanText).FirstOrDefaultAsync();
        }

        /// <summary>
        /// The connection used is returned so a caller can run further statements on it.
        /// </summary>
        public static async Task<SQLiteAsyncConnection> InsertOrReplaceAsync(SaleShipment saleShipment)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            await dbConnection.InsertOrReplaceAsync(saleShipment);

            return dbConnection;
        }

        /// <summary>
        /// A null shipment yields an empty list rather than null.
        /// </summary>
        public static async Task<List<SaleShipmentLine>> GetSaleShipmentLinesAsync(SaleShipment saleShipment)
        {
            var result = new List<SaleShipmentLine>();

            var dbConnection = DatabaseHelper.GetAsyncConnection();
            if (saleShipment != null)
            {
                result = await dbConnection.QueryAsync<SaleShipmentLine>(
                        "SELECT * FROM SaleShipmentLine WHERE SaleShipment = ? ORDER BY LineNumber;",
                        saleShipment.Oid
                    );
                foreach (var line in result)
                {
                    line.SaleShipment = saleShipment;
                    // Each line costs three key lookups, so a shipment with 20 lines makes 60
                    // queries after the first.
                    line.Product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, line.ProductOid);
                    line.ProductUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, line.ProductUnitOid);
                    line.Location = await DatabaseHelper.GetObjectByKey<Location>(dbConnection, line.LocationOid);
                }
            }

            return result;
        }

        public static async Task<List<SaleShipmentLine>> GetOutstandingSaleShipmentLinesAsync(SaleShipment saleShipment)
        {
            var result = new List<SaleShipmentLine>();

            if (saleShipment != null)
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();
                // Only lines whose picked quantity is NULL count as outstanding. A line with a
                // picked count of 0, such as one reset during a download, is not returned.
                result = await dbConnection.QueryAsync<SaleShipmentLine>(
                        "SELECT * FROM SaleShipmentLine WHERE SaleShipment = ? AND EachQuantityPicked IS NULL ORDER BY LineNumber;",
                        saleShipment.Oid
                    );
                foreach (var line in result)
                {
                    line.SaleShipment = saleShipment;
                    line.Product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, line.ProductOid);
                    line.ProductUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, line.ProductUnitOid);
                    line.Location = await DatabaseHelper.GetObjectByKey<Location>(dbConnection, line.LocationOid);
                }
            }

            return result;
        }
    }
}
