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
using System.Threading;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
  /// <summary>
  /// Static helper; a single static lock serialises every download of standard notes on this
  /// device.
  /// </summary>
  public static class StandardNoteHelper
  {
    // Semaphore that serialises downloads across awaits and threads
    private static readonly SemaphoreSlim SyncSemaphore = new SemaphoreSlim(1, 1);

    /// <summary>
    /// Downloads the latest standard notes from the cloud and saves them to the local database.
    /// </summary>
    /// <param name="forceFresh">True if a fresh set should be downloaded.</param>
    /// <param name="loadingIndicator">True if a loading indicator should show.</param>
    /// <param name="hideLoadingIndicatorWhenDone">True if the loading indicator should be hidden when done.</param>
    /// <returns name="Task">The task the method runs on.</returns>
    public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
    {
      // Do not attempt to download the standard notes if we are not connected to the internet.
      if (!DeviceHelper.IsConnected)
      {
        // Returns quietly when offline, so callers cannot tell a skipped download from a finished
        // one.
        return;
      }

      // Wait on the synchronisation semaphore to prevent simultaneous accesses
      if (await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
      {
        // When the lock is not won within the timeout the method returns without downloading and
        // without touching the loading indicator.
        try
        {
          // Taken before the request so that records changed on the server while the download runs
          // are fetched again next time.
          DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

          // Get the last updated time of the standard notes.
          var dbConnection = DatabaseHelper.GetAsyncConnection();
          // The "LastUpdated" setting decides how much the server sends; the separate
          // "LastRefreshed" setting only throttles how often a download runs.
          var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "StandardNoteLastUpdated");
          var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting);

          var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "StandardNoteLastRefreshed");

          // Downloads when forced, or when the refresh interval has passed since the last attempt;
          // for example, with a 30 minute interval and a last refresh at 10:00, nothing happens
          // until 10:30.
          if (forceFresh || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
          {
            // Saved before the request, so a failed download still counts as a refresh and waits a
            // full interval before the next try.
            await SettingHelper.SetAsync(dbConnection, "StandardNoteLastRefreshed", DateTime.Now.ToString());

            if (loadingIndicator)
            {
              // Any indicator already showing is hidden first so the new text replaces it.
              UserDialogs.Instance.HideLoading();
              UserDialogs.Instance.ShowLoading("Downloading standard notes...", AltelorApplication.DefaultMaskType);
            }

            var response = await AppServiceHelper.SendAsync<AppGetStandardNotes, AppGetStandardNotesResponse>(
              new AppGetStandardNotes
              {
                RequestHeader = AppServiceHelper.GetRequestHeader(),
                LastUpdated = lastUpdated
              });

            if (response?.StandardNotes != null)
            {
              // Write the standard notes to the db.
              await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection,
                response.StandardNotes.Where(l => !l.IsDeleted));
              // Deleted notes are removed locally by key rather than stored, which keeps them out
              // of searches.
              foreach (var caseType in response.StandardNotes.Where(l => l.IsDeleted))
              {
                await dbConnection.DeleteAsync(caseType);
              }
            }

            // The watermark moves forward only when the request did not throw and brought a list.
            if (setting != null && response?.StandardNotes != null)
            {
              // Update the last updated time of the setting.
              setting.Value = localTime.ToString();
              await SettingHelper.SetAsync(setting);
            }
          }
        }
        catch (Exception e)
        {
          // Hidden here as well so the error message is not covered by the indicator, even when
          // the caller asked to keep it showing.
          UserDialogs.Instance.HideLoading();
          AltelorMaster.ShowErrorMessage(e);
        }
        finally
        {
          if (hideLoadingIndicatorWhenDone)
          {
            UserDialogs.Instance.HideLoading();
          }

          // Released in finally so an exception cannot leave later downloads waiting for the lock.
          SyncSemaphore.Release();
        }
      }
    }

    /// <summary>
    /// Searches the local database for standard notes using the given criteria.
    /// </summary>
    /// <param name="searchText">The text to search against.</param>
    /// <returns>The standard notes that match the given criteria.</returns>
    public static Task<List<StandardNote>> GetStandardNotesAsync(string searchText)
    {
      var dbConnection = DatabaseHelper.GetAsyncConnection();

      var orSearch = new List<string>();
      var parameters = new List<object>();
      var query = "SELECT * FROM StandardNote ";
      // An empty or null search text returns every standard note.
      if (!string.IsNullOrEmpty(searchText))
      {
        var searchTextFilter = "Note LIKE ?";
        orSearch.Add(searchTextFilter);
        // The text is passed as a parameter and wrapped in wildcards, so "box" matches any note
        // that contains "box".
        parameters.Add($"%{searchText}%");
      }


      if (orSearch.Count > 0)
      {
        query = $"{query} WHERE {string.Join(" AND ", orSearch)}";
      }

      return dbConnection.QueryAsync<StandardNote>(query, parameters.ToArray());
    }
  }
}
