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

namespace Altelor.App.BusinessLogic
{
  /// <summary>
  /// Static helpers for local stocktake storage, reference numbers and download.
  /// </summary>
  public static class StocktakeHelper
  {
    /// <summary>
    /// Creates or saves the Stocktake instance in the database.
    /// </summary>
    /// <param name="stocktake">The instance to update.</param>
    /// <returns name="Task">The tas the method runs on.</returns>
    public static async Task CreateOrUpdate(Stocktake stocktake)
    {
      var dbConnection = DatabaseHelper.GetAsyncConnection();
      // An Oid of -1 marks a stocktake that is not yet stored, so it is inserted; any other value
      // is updated in place.
      if (stocktake.Oid == -1)
      {
        await dbConnection.InsertAsync(stocktake);
      }
      else
      {
        await dbConnection.UpdateAsync(stocktake);
      }
    }


    /// <summary>
    /// Saves the stocktakeLine to the db.
    /// </summary>
    /// <param name="stocktakeLine">The stocktakeLine instance to save.</param>
    /// <returns name="Task">Represents the asynchronous operation. </returns>
    public static async Task CreateOrUpdate(StocktakeLine stocktakeLine)
    {
      var dbConnection = DatabaseHelper.GetAsyncConnection();
      // Same -1 rule as for stocktakes.
      if (stocktakeLine.Oid == -1)
      {
        await dbConnection.InsertAsync(stocktakeLine);
      }
      else
      {
        await dbConnection.UpdateAsync(stocktakeLine);
      }
    }

    /// <summary>
    /// Deletes the given stocktake instance and all its related children.
    /// </summary>
    /// <param name="stocktake">The instance of stocktake to delete.</param>
    /// <returns name="Task">The task the method runs on.</returns>
    public static async Task DeleteStocktakeAsync(Stocktake stocktake)
    {
      if (stocktake != null)
      {
        await DeleteStocktakeAsync(stocktake.Oid);
      }
    }

    /// <summary>
    /// Deletes the stocktake instance with the given key and all its related children.
    /// </summary>
    /// <param name="key">The key of the stocktake to delete</param>
    /// <returns name="Task">The task the method runs on.</returns>
    public static async Task DeleteStocktakeAsync(int key)
    {
      var dbConnection = DatabaseHelper.GetAsyncConnection();
      // Lines are deleted before their stocktake so that no line remains pointing at a removed
      // stocktake.
      await dbConnection.ExecuteAsync("DELETE FROM StocktakeLine WHERE Stocktake = ?;", key);
      await dbConnection.ExecuteAsync("DELETE FROM stocktake WHERE Oid = ?", key);
    }

    /// <summary>
    /// Deletes the given stocktake line instance.
    /// </summary>
    /// <param name="key">The instance of stocktakeLine to delete.</param>
    /// <returns name="Task">The task the method runs on.</returns>
    public static async Task DeleteStocktakeLineAsync(int key)
    {
      var dbConnection = DatabaseHelper.GetAsyncConnection();
      await dbConnection.ExecuteAsync("DELETE FROM StocktakeLine WHERE Oid = ?;", key);
    }

    /// <summary>
    /// Deletes the given stocktake line instance.
    /// </summary>
    /// <param name="stocktakeLine">The instance of stocktakeLine to delete.</param>
    /// <returns name="Task">The task the method runs on.</returns>
    public static async Task DeleteStocktakeLineAsync(StocktakeLine stocktakeLine)
    {
      if (stocktakeLine != null)
      {
        await DeleteStocktakeLineAsync(stocktakeLine.Oid);
      }
    }


    public static async Task<bool> Download()
    {
      try
      {
        // Unlike the other downloads, this one always shows an indicator and never hides it, so
        // the caller must hide it.
        UserDialogs.Instance.HideLoading();
        UserDialogs.Instance.ShowLoading("Downloading stocktakes...", AltelorApplication.DefaultMaskType);


        var dbConnection = DatabaseHelper.GetAsyncConnection();

        // The min value asks the server for every stocktake on each call.
        var lastUpdated = DateTime.MinValue;

        var response = await AppServiceHelper.SendAsync<AppGetStocktakes, AppGetStocktakesResponse>(
          new AppGetStocktakes
          {
            RequestHeader = AppServiceHelper.GetRequestHeader(),
            LastUpdated = lastUpdated
          });

        if (response?.Stocktakes != null)
        {
          await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection,
            response.Stocktakes.Where(l => l.IsDeleted == false));

          foreach (var deletedStocktake in response.Stocktakes.Where(l => l.IsDeleted == true))
          {
            await DeleteStocktakeAsync(deletedStocktake);
          }
        }
      }
      catch (Exception e)
      {
        AltelorMaster.ShowErrorMessage(e);
      }

      // Returns true even when the download failed.
      return true;
    }

    /// <summary>
    /// Static and not persisted, so uniqueness only holds within one app run.
    /// </summary>
    private static long lastReferenceDigit = 0;

    // Create reference for a stockTake
    public static string GetReferenceNumber(string siteId, string workstationShortKey)
    {
      var result = string.Empty;

      if (!string.IsNullOrEmpty(siteId) && !string.IsNullOrEmpty(workstationShortKey))
      {
        // Takes yyMMddHHmmss and drops the last seconds digit, so the value changes every ten
        // seconds; 25-03-14 09:41:37 gives 25031409413.
        var digitInString = DateTime.Now.ToString("yyMMddHHmmss").Remove(11);

        var digit = long.Parse(digitInString);

        // Two calls within the same ten-second window would get the same value, so the last one is
        // incremented instead; the next call after 25031409413 yields 25031409414.
        if (lastReferenceDigit != 0 && digit <= lastReferenceDigit)
        {
          digit = lastReferenceDigit;
          digit++;
        }

        lastReferenceDigit = digit;

        // The site and workstation parts keep references from different devices apart.
        result = $"{siteId}{workstationShortKey}{digit}";
      }

      return result;
    }

    /// <summary>
    /// A null stocktake throws here.
    /// </summary>
    public static Task<List<StocktakeLine>> GetStocktakeLinesAsync(Stocktake stocktake)
    {
      return DatabaseHelper.GetAsyncConnection().QueryAsync<StocktakeLine>(
        "SELECT * FROM StocktakeLine WHERE Stocktake =?", stocktake.Oid);
    }

    /// <summary>
    /// Queries the stocktakes.
    /// </summary>
    /// <returns name="sotcktakes">the list of sotcktakes.</returns>
    public static Task<List<Stocktake>> GetStocktakesAsync()
    {
      return DatabaseHelper.GetAsyncConnection().QueryAsync<Stocktake>("SELECT * FROM Stocktake ORDER BY Date DESC");
    }
  }
}
