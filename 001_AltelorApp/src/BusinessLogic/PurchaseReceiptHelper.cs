/*
 * Keeps the local SQLite copy of purchase receipts and their lines in step with the server and
 * serves them to the put-away screens. DownloadAsync pulls changes since a stored timestamp,
 * either replacing every row on a first download or merging receipt by receipt, and a shared
 * semaphore lets only one download run at a time. The query methods read receipts or lines back
 * from the local tables and then fill their related site, product, unit and location objects one
 * key lookup at a time. FinaliseReceipt sends a receipt to the server directly, while
 * EndPutAwayAsync saves the Picked status locally and queues an end-of-put-away transaction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.Core.DataTransferObjects.App;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.App.Enumerations;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.App.Views;
using System;
using SQLite;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.App.BusinessLogic
{
    public static class PurchaseReceiptHelper
    {
        /// <summary>
        /// Allows one download at a time; a second caller waits up to the configured maximum and
        /// then returns without downloading.
        /// </summary>
        private static readonly SemaphoreSlim SyncSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// forceFresh skips both the connectivity check and the refresh interval, so the download
        /// is always attempted; loadingIndicator only decides whether a progress message is shown.
        /// </summary>
        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator)
        {
            if (forceFresh || DeviceHelper.IsConnected)
            {
                // The early return sits outside the try block, so the finally that releases the
                // semaphore runs only after the semaphore was actually acquired.
                if (!await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
                    return;

                try
                {
                    // Taken before the request is sent, so the timestamp saved at the end is no
                    // later than the moment this download began.
                    DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                    SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();
                    Altelor.Core.DataTransferObjects.App.Setting setting = await SettingHelper.GetOrCreateAsync(dbConnection, "PurchaseReceiptLastUpdated");
                    DateTime lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);
                    // Example: with an interval of 15 and a last update at 10:00, a call at 10:10
                    // does nothing unless forced, while a call at 10:15 downloads.
                    if (forceFresh || lastUpdated.AddMinutes(SettingHelper.DataRefreshInterval) <= DateTime.Now)
                    {
                        if (loadingIndicator)
                        {
                            // Any loading message already on screen is replaced with this one.
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading purchase receipts...", AltelorApplication.DefaultMaskType);
                        }

                        AppGetPurchaseReceiptsResponse response = await AppServiceHelper.SendAsync<AppGetPurchaseReceipts, AppGetPurchaseReceiptsResponse>(
                            new AppGetPurchaseReceipts
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                LastUpdated = lastUpdated
                            });

                        // A null response or a null receipt list leaves both the local rows and
                        // the stored timestamp unchanged.
                        if (response?.PurchaseReceipts != null)
                        {
                            // A MinValue timestamp means a first or full download, so the local
                            // rows are replaced with the server's.
                            if (lastUpdated == DateTime.MinValue) //First download
                            {
                                // Lines are cleared before receipts; receipts flagged as deleted
                                // are neither inserted nor have their lines added.
                                await dbConnection.DeleteAllAsync<PurchaseReceiptLine>();
                                await dbConnection.DeleteAllAsync<PurchaseReceipt>();
                                await dbConnection.InsertAllAsync(response.PurchaseReceipts.Where(l => !l.IsDeleted));
                                foreach (PurchaseReceipt purchaseReceipt in response.PurchaseReceipts.Where(l => !l.IsDeleted && l.Lines != null))
                                {
                                    await dbConnection.InsertAllAsync(purchaseReceipt.Lines.Select(l => l));
                                }
                            }
                            else
                            {
                                foreach (PurchaseReceipt purchaseReceipt in response.PurchaseReceipts.Where(l => !l.IsDeleted))
                                {
                                    PurchaseReceipt receipt = purchaseReceipt;
                                    // The local copy is looked up by Oid to decide whether it may
                                    // be overwritten.
                                    PurchaseReceipt existingPurchaseReceipt = await dbConnection.Table<PurchaseReceipt>().Where(s => s.Oid == purchaseReceipt.Oid).FirstOrDefaultAsync();
                                    // A receipt whose local copy is in Picking status is skipped
                                    // entirely, lines included, so a put-away in progress keeps
                                    // its local state.
                                    if (existingPurchaseReceipt == null || (existingPurchaseReceipt != null && existingPurchaseReceipt.PutAwayStatus != PutAwayStatus.Picking))
                                    {
                                        // Replaces the whole local receipt row by primary key.
                                        await dbConnection.InsertOrReplaceAsync(purchaseReceipt);
                                        if (purchaseReceipt.Lines != null)
                                        {
                                            foreach (PurchaseReceiptLine line in purchaseReceipt.Lines)
                                            {
                                                // Each downloaded line replaces any local line with
                                                // the same ServerOid by deleting that row and
                                                // inserting the new one.
                                                PurchaseReceiptLine existingPurchaseReceiptLine = await dbConnection.Table<PurchaseReceiptLine>().Where(l => l.ServerOid == line.ServerOid).FirstOrDefaultAsync();
                                                if (existingPurchaseReceiptLine != null)
                                                {
                                                    await dbConnection.DeleteAsync(existingPurchaseReceiptLine);
                                                }
                                                await dbConnection.InsertAsync(line);
                                            }
                                        }

                                        // Local lines of this receipt that the server no longer
                                        // returned are removed; null Lines count as no lines.
                                        var downloadedLines = (receipt.Lines ?? Enumerable.Empty<PurchaseReceiptLine>()).Select(l => l.ServerOid);
                                        var existingPurchaseReceiptLines = await dbConnection
                                            .Table<PurchaseReceiptLine>()
                                            .Where(l => l.PurchaseReceiptOid == receipt.Oid && !downloadedLines.Contains(l.ServerOid))
                                            .ToListAsync();

                                        if (existingPurchaseReceiptLines != null)
                                        {
                                            foreach (var line in existingPurchaseReceiptLines)
                                            {
                                                await dbConnection.DeleteAsync(line);
                                            }
                                        }
                                    }
                                }

                                // Receipts flagged as deleted are removed from the local table by
                                // primary key, whatever their local status.
                                foreach (PurchaseReceipt purchaseReceipt in response.PurchaseReceipts.Where(l => l.IsDeleted))
                                {
                                    await dbConnection.DeleteAsync(purchaseReceipt);
                                }
                            }
                        }
                        // The timestamp advances only when a receipt list actually arrived, so a
                        // call that returned no list is repeated from the same point next time.
                        if (setting != null && response?.PurchaseReceipts != null)
                        {
                            // Stored as text in the current culture's date format.
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user and not rethrown, so a caller cannot tell a
                    // failed download from a skipped one.
                    AltelorMaster.ShowErrorMessage(ex);
                }
                finally
                {
                    // Runs even when no indicator was requested, hiding any loading message that
                    // is on screen.
                    UserDialogs.Instance.HideLoading();
                    SyncSemaphore.Release();
                }
            }
        }

        /// <summary>
        /// Returns true only when the server replied with no validation messages; each message is
        /// shown as its own alert, and a null response or an exception gives false.
        /// </summary>
        public static async Task<bool> FinaliseReceipt(PurchaseReceipt purchaseReceipt)
        {
            bool isFinalised = false;
            try
            {
                SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();
                AppFinalisePurchaseReceiptResponse response = await AppServiceHelper.SendAsync<AppFinalisePurchaseReceipt, AppFinalisePurchaseReceiptResponse>(new AppFinalisePurchaseReceipt
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    PurchaseReceipt = purchaseReceipt,
                });
                if (response != null)
                {
                    if (response.ValidationMessages?.Count > 0)
                    {
                        foreach (var validationMessage in response.ValidationMessages)
                        {
                            UserDialogs.Instance.Alert(validationMessage.Message);
                        }
                    }
                    else
                    {
                        isFinalised = true;
                        // The receipt returned by the server, not the one passed in, is what gets
                        // stored locally.
                        await dbConnection.InsertOrReplaceAsync(response.PurchaseReceipt);
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            return isFinalised;
        }

        /// <summary>
        /// The optional search clause and the filter clause are joined with AND; filter values
        /// other than the three handled add no clause.
        /// </summary>
        public static async Task<List<PurchaseReceipt>> GetPurchaseReceiptsAsync(StockPutAwayFilter filter, string searchString, int @operator)
        {
            SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();
            string sql = "SELECT * FROM PurchaseReceipt";
            List<string> whereClauses = new List<string>();
            List<object> parameters = new List<object>();

            if (!string.IsNullOrEmpty(searchString))
            {
                whereClauses.Add("TransactionNumber LIKE ?");
                // The search text goes in as a parameter and matches anywhere in the transaction
                // number.
                parameters.Add($"%{searchString}%");
            }

            switch (filter)
            {
                case StockPutAwayFilter.AssignedToMe:
                    // The operator id is written into the SQL as an integer, and picked receipts
                    // are excluded.
                    whereClauses.Add($"Picker = {@operator} AND PutAwayStatus <>{(int)PutAwayStatus.Picked}");
                    break;
                case StockPutAwayFilter.Unassigned:
                    // A Picker of NULL or -1 both count as unassigned.
                    whereClauses.Add($"(Picker IS NULL OR Picker = -1) AND PutAwayStatus <>{(int)PutAwayStatus.Picked}");
                    break;
                case StockPutAwayFilter.Picked:
                    whereClauses.Add($"PutAwayStatus ={(int)PutAwayStatus.Picked}");
                    break;
            }

            if (whereClauses.Count > 0)
            {
                // Example: AssignedToMe, search "12", operator 5 gives SELECT * FROM
                // PurchaseReceipt WHERE TransactionNumber LIKE ? AND Picker = 5 AND PutAwayStatus
                // <> (Picked value) ORDER BY Date DESC, with "%12%" as the parameter.
                sql = $"{sql} WHERE {string.Join(" AND ", whereClauses)}";
            }
            sql = $"{sql} ORDER BY Date DESC";
            List<PurchaseReceipt> result = await dbConnection.QueryAsync<PurchaseReceipt>(sql, parameters.ToArray());
            foreach (PurchaseReceipt item in result)
            {
                // One key lookup per receipt fills its Site.
                item.Site = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.Site>(dbConnection, item.SiteOid);
            }
            return result;
        }

        /// <summary>
        /// A null receipt yields an empty list; otherwise lines are read in LineNumber order and
        /// each gets its receipt, product, unit and location attached.
        /// </summary>
        public static async Task<List<Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine>> GetPurchaseReceiptLinesAsync(PurchaseReceipt purchaseReceipt)
        {
            var result = new List<Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine>();
            SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();

            if (purchaseReceipt != null)
            {
                result = await dbConnection.QueryAsync<Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine>("SELECT * FROM PurchaseReceiptLine WHERE PurchaseReceipt = ? ORDER BY LineNumber;", purchaseReceipt.Oid);

                foreach (Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine line in result)
                {
                    line.PurchaseReceipt = purchaseReceipt;
                    line.Product = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.Product>(dbConnection, line.ProductOid);
                    line.ProductUnit = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.ProductUnit>(dbConnection, line.ProductUnitOid);
                    line.Location = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.Location>(dbConnection, line.LocationOid);
                }
            }

            return result;
        }

        /// <summary>
        /// Always reports true; a failure can only surface as an exception from the insert.
        /// </summary>
        public static async Task<bool> InsertOrReplaceAsync(PurchaseReceipt purchaseReceipt)
        {
            SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();
            await dbConnection.InsertOrReplaceAsync(purchaseReceipt);
            return true;
        }

        /// <summary>
        /// The Picked status is saved locally before the EndStockPutAway item is queued with the
        /// receipt Oid and an empty payload, and the queue is then run at once; a null receipt does
        /// nothing.
        /// </summary>
        public static async Task EndPutAwayAsync(PurchaseReceipt purchaseReceipt)
        {
            if (purchaseReceipt != null)
            {
                purchaseReceipt.PutAwayStatus = PutAwayStatus.Picked;
                await InsertOrReplaceAsync(purchaseReceipt);
                await TransactionQueueHelper.Enqueue(TransactionQueueItemType.EndStockPutAway, purchaseReceipt.Oid, string.Empty);
                await TransactionQueueHelper.ExecuteQueueAsync();
            }
        }

        /// <summary>
        /// Works like GetPurchaseReceiptLinesAsync but keeps only lines whose PutAwayLocation is
        /// still NULL, that is, lines not yet put away.
        /// </summary>
        public static async Task<List<Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine>> GetOutstandingPurchaseReceiptLinesAsync(PurchaseReceipt purchaseReceipt)
        {
            var result = new List<Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine>();
            SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();

            if (purchaseReceipt != null)
            {
                result = await dbConnection.QueryAsync<Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine>("SELECT * FROM PurchaseReceiptLine WHERE PurchaseReceipt = ? AND PutAwayLocation IS NULL ORDER BY LineNumber;", purchaseReceipt.Oid);

                foreach (Altelor.Core.DataTransferObjects.App.PurchaseReceiptLine line in result)
                {
                    line.PurchaseReceipt = purchaseReceipt;
                    line.Product = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.Product>(dbConnection, line.ProductOid);
                    line.ProductUnit = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.ProductUnit>(dbConnection, line.ProductUnitOid);
                    line.Location = await DatabaseHelper.GetObjectByKey<Altelor.Core.DataTransferObjects.App.Location>(dbConnection, line.LocationOid);
                }
            }

            return result;
        }
    }
}
