using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SQLite;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Acr.UserDialogs;

namespace Altelor.App.BusinessLogic
{
  /// <summary>
  /// Static helpers for local stock transfers out; a single static lock serialises their downloads.
  /// </summary>
  public static class StockTransferOutHelper
  {
    /// <summary>
    /// A semaphore that serialises downloads across awaits.
    /// </summary>
    private static readonly SemaphoreSlim SyncSemaphore = new SemaphoreSlim(1, 1);

    /// <summary>
    /// Ends the picking the stock transfer.
    /// </summary>
    /// <param name="stockTransferOut">The instance of the stock trnasfer to end picking.</param>
    /// <returns name="task">The async task.</returns>
    public static async Task EndPickingAsync(StockTransferOut stockTransferOut)
    {
      if (stockTransferOut != null)
      {
        // Communicate the end picking of the stock transfer to the cloud.
        stockTransferOut.PickingStatus = Core.Portable.Enumerations.PickingStatus.Picked;
        await InsertOrReplaceAsync(stockTransferOut);

        await TransactionQueueHelper.Enqueue(TransactionQueueItemType.EndStockTransferOutPicking,
          stockTransferOut.Oid, string.Empty);
        // Runs the queue at once; the item stays queued if it cannot be sent now.
        await TransactionQueueHelper.ExecuteQueueAsync();
      }
    }


    /// <summary>
    /// Downloads the latest stock transfers out from the cloud and saves them to the local database.
    /// </summary>
    /// <param name="forceFresh">True if a fresh set should be downloaded.</param>
    /// <param name="loadingIndicator">True if a loading indicator should show.</param>
    /// <returns name="Task">The task the method runs on.</returns>
    public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator)
    {
        // forceFresh also skips the connectivity check, unlike the standard note download.
        if (forceFresh || DeviceHelper.IsConnected)
        {
            // Lock the synchronisation object to prevent simultaneous accesses
            if (await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
            {
                try
                {
                    var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    // Get the last updated time of the stock transfer
                    var dbConnection = DatabaseHelper.GetAsyncConnection();
                    var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "StockTransferOutLastUpdated");
                    var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting);

                    // The interval here is measured from the last successful update, not from the
                    // last attempt.
                    if (forceFresh ||
                        !(lastUpdated.AddMinutes(SettingHelper.ShortDataRefreshInterval) > DateTime.Now))
                    {
                        if (loadingIndicator)
                        {
                            UserDialogs.Instance.HideLoading();
                            UserDialogs.Instance.ShowLoading("Downloading stock transfers out...", AltelorApplication.DefaultMaskType);
                        }

                        var response = await AppServiceHelper.SendAsync<AppGetStockTransferOuts, AppGetStockTransferOutsResponse>(
                          new AppGetStockTransferOuts
                          {
                              RequestHeader = AppServiceHelper.GetRequestHeader(),
                              LastUpdated = lastUpdated
                          });

                        if (response?.StockTransferOuts != null)
                        {
                            // On a first or full download the local rows are replaced in bulk,
                            // and deleted transfers are skipped.
                            if (lastUpdated == DateTime.MinValue)
                            {
                                await dbConnection.DeleteAllAsync<StockTransferOutLine>();
                                await dbConnection.DeleteAllAsync<StockTransferOut>();
                                await dbConnection.InsertAllAsync(response.StockTransferOuts.Where(l => !l.IsDeleted), true);

                                foreach (var pickList in response.StockTransferOuts.Where(l => !l.IsDeleted && l.Lines != null))
                                {
                                    await dbConnection.InsertAllAsync(pickList.Lines.Select(l => l), true);
                                }
                            }
                            else
                            {
                                foreach (var stockTransferOut in response.StockTransferOuts.Where(l => !l.IsDeleted))
                                {
                                    var transferOut = stockTransferOut;
                                    var transferOutInDb = await dbConnection.Table<StockTransferOut>()
                                        .Where(s => s.Oid == transferOut.Oid).FirstOrDefaultAsync();
                                    // A transfer that is being picked on this device is not
                                    // overwritten, so local picking progress survives a refresh.
                                    if (transferOutInDb == null ||
                                        transferOutInDb.PickingStatus != Core.Portable.Enumerations.PickingStatus.Picking)
                                    {
                                        // A downloaded transfer with null Lines is treated as
                                        // having no lines.
                                        await dbConnection.InsertOrReplaceAsync(stockTransferOut);
                                        if (stockTransferOut.Lines != null)
                                        {
                                            await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection,
                                                stockTransferOut.Lines.Select(l => l));
                                        }

                                        // Find any lines in the database occasionally
                                        // it happens that we get a stock transfer out with lines that were removed after being saved in the db
                                        // we therefore need to delete lines in the database that are no longer in the cloud.

                                        // get the lines that were downloaded.
                                        var downloadedLines = (stockTransferOut.Lines ?? Enumerable.Empty<StockTransferOutLine>()).Select(l => l.Oid);
                                        // get database lines with the given stock transfer out key which do not contain items with keys in downloaded lines
                                        var linesInDatabase = await dbConnection.Table<StockTransferOutLine>()
                                            .Where(l => l.StockTransferOutOid == transferOut.Oid && !downloadedLines.Contains(l.Oid)).ToListAsync();
                                        if (linesInDatabase != null)
                                        {
                                            foreach (var linInDb in linesInDatabase)
                                            {
                                                await dbConnection.DeleteAsync(linInDb);
                                            }
                                        }

                                    }

                                }

                                // Transfers deleted on the server are removed locally, including
                                // those still being picked.
                                foreach (var pickList in response.StockTransferOuts.Where(l => l.IsDeleted))
                                {
                                    await dbConnection.DeleteAsync(pickList);
                                }
                            }


                        }

                        if (setting != null && response?.StockTransferOuts != null)
                        {
                            // Update the setting with the current date time
                            setting.Value = localTime.ToString();
                            await SettingHelper.SetAsync(setting);
                        }
                    }
                }
                catch (Exception e)
                {
                    AltelorMaster.ShowErrorMessage(e);
                }
                finally
                {
                    // Always hides the indicator, even when the caller did not show one.
                    UserDialogs.Instance.HideLoading();
                    SyncSemaphore.Release();
                }
            }
        }
    }

    /// <summary>
    /// Gets the stock transfers out using the given criteria.
    /// </summary>
    /// <param name="filter">The filter to apply.</param>
    /// <param name="searchString">The search string to match against.</param>
    /// <param name="operator">The key of the picker.</param>
    /// <returns name="matchingStockTransfers">The mathcing stock transfers.</returns>
    public static async Task<List<StockTransferOut>> GetStockTransferOutsAsync(
        StockTransferOutPickingFilter filter, string searchString, int @operator)
    {
        var dbConnection = DatabaseHelper.GetAsyncConnection();

        var query = "SELECT * FROM StockTransferOut";
        List<string> filters = new List<string>();
        List<object> parameters = new List<object>();

        if (!string.IsNullOrEmpty(searchString))
        {
            filters.Add("TransactionNumber LIKE ?");
            parameters.Add($"%{searchString}%");
        }

        switch (filter)
        {
            case StockTransferOutPickingFilter.AssignedToMe:
                // The operator key is an int placed directly into the SQL text; only the search
                // string is passed as a parameter.
                filters.Add($"Picker = {@operator} AND PickingStatus <>{(int)Core.Portable.Enumerations.PickingStatus.Picked}");
                break;
            case StockTransferOutPickingFilter.Unassigned:
                // Picker -1 and NULL both mean the transfer is unassigned.
                filters.Add($"(Picker IS NULL OR Picker = -1) AND PickingStatus <>{(int)Core.Portable.Enumerations.PickingStatus.Picked}");
                break;
            case StockTransferOutPickingFilter.Picked:
                filters.Add($"PickingStatus ={(int)Core.Portable.Enumerations.PickingStatus.Picked}");
                break;
        }

        if (filters.Count > 0)
        {
            query = $"{query} WHERE {string.Join(" AND ", filters)}";
        }

        // Higher priority comes first, then the newest transfers.
        query = $"{query} ORDER BY PriorityType DESC, Date DESC";

        var result = await dbConnection.QueryAsync<StockTransferOut>(query, parameters.ToArray());

        // Connect the children.
        foreach (var transfer in result)
        {
            var transferOut = transfer;
            transfer.ToSite = await DatabaseHelper.GetObjectByKey<Site>(dbConnection, transferOut.ToSiteOid);

        }

        return result;
    }

    /// <summary>
    /// Returns the list of stock transfer out lines for the given stock transfer out.
    /// </summary>
    /// <param name="stockTransferOut">The instance of the stock transfer out.</param>
    /// <returns name="stockTransferOutLines">all the instances of stock transfer out lines.</returns>
    public static async Task<List<StockTransferOutLine>> GetStockTransferOutLinesAsync(
        StockTransferOut stockTransferOut)
    {
        // A null transfer returns an empty list rather than null.
        var result = new List<StockTransferOutLine>();

        if (stockTransferOut != null)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            // Each line then costs three key lookups, one each for product, unit and location.
            result = await dbConnection.QueryAsync<StockTransferOutLine>("SELECT * FROM StockTransferOutLine WHERE StockTransferOut = ? ORDER BY LineNumber", stockTransferOut.Oid);

            // Connect the children.
            foreach (var line in result)
            {
                line.StockTransferOut = stockTransferOut;
                line.Product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, line.ProductOid);
                line.ProductUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, line.ProductUnitOid);
                line.Location = await DatabaseHelper.GetObjectByKey<Location>(dbConnection, line.LocationOid);
            }
        }

        return result;
    }

    /// <summary>
    /// Saves the stock transfer out to the db.
    /// </summary>
    /// <param name="stockTransferOut">The stock transfer out instance to save.</param>
    /// <returns name="dbConnection">The async connection.</returns>
    public static async Task<SQLiteAsyncConnection> InsertOrReplaceAsync(StockTransferOut stockTransferOut)
    {
      var dbConnection = DatabaseHelper.GetAsyncConnection();
      await dbConnection.InsertOrReplaceAsync(stockTransferOut);
      return dbConnection;
    }


    /// <summary>
    /// Returns the list of stock transfer out lines for the given stock transfer out that have not been scanned yet..
    /// </summary>
    /// <param name="stockTransferOut">The instance of the stock transfer out.</param>
    /// <returns name="stockTransferOutLines">all the instances of stock transfer out lines.</returns>
    public static async Task<List<StockTransferOutLine>> GetOutstandingtockTransferOutLinesAsync(
        StockTransferOut stockTransferOut)
    {
        var result = new List<StockTransferOutLine>();

        if (stockTransferOut != null)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            // A null scanned quantity means the line has not been scanned yet; a zero still counts
            // as scanned.
            result = await dbConnection.QueryAsync<StockTransferOutLine>("SELECT * FROM StockTransferOutLine WHERE StockTransferOut = ? AND EachQuantityScanned IS NULL ORDER BY LineNumber", stockTransferOut.Oid);

            // Connect the children.
            foreach (var line in result)
            {
                line.StockTransferOut = stockTransferOut;
                line.Product = await DatabaseHelper.GetObjectByKey<Product>(dbConnection, line.ProductOid);
                line.ProductUnit = await DatabaseHelper.GetObjectByKey<ProductUnit>(dbConnection, line.ProductUnitOid);
                line.Location = await DatabaseHelper.GetObjectByKey<Location>(dbConnection, line.LocationOid);
            }
        }

        return result;
    }
  }
}
