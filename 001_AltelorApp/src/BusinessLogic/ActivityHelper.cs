/*
 * Downloads every activity from the app service into the local database and lets callers store
 * activities created on the device. Rows the server marks as deleted are removed and the rest are
 * inserted or replaced. New local rows get negative ids so they cannot clash with server ids.
 */
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class ActivityHelper
    {
        public static List<Activity> Activities { get; set; }

        public static async Task<bool> Download()
        {
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Downloading activities...", AltelorApplication.DefaultMaskType);

                var dbConnection = DatabaseHelper.GetAsyncConnection();

                // lastUpdated is never changed from DateTime.MinValue, so each call asks the
                // server for the full list rather than for changes since a previous download.
                DateTime lastUpdated = DateTime.MinValue;


                var response = await AppServiceHelper.SendAsync<AppGetActivities, AppGetActivitiesResponse>(new AppGetActivities
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    LastUpdated = lastUpdated
                });

                if (response?.Activities != null)
                {
                    // Live rows go in with one bulk upsert. Rows flagged IsDeleted are then
                    // removed one at a time by primary key.
                    await dbConnection.InsertOrReplaceAllAsync(response.Activities.Where(l => !l.IsDeleted));
                    foreach (var item in response.Activities.Where(l => l.IsDeleted))
                    {
                        await dbConnection.DeleteAsync(item);
                    }
                }
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            // Reached after the try and after the catch alike, so the result is true whether or
            // not an error message was shown.
            return true;
        }

        public static async Task<int> GetActivityNewId()
        {
            var count = await DatabaseHelper.GetAsyncConnection().Table<Activity>().Where(activity => activity.Oid < 0).CountAsync();
            // Each existing negative Oid moves the new id one step further down. With no negative
            // rows the count is 0 and the id is -1. With rows -1 and -2 the count is 2 and the id
            // is -3.
            return (count * -1) - 1;
        }

        public static async Task<bool> SaveActivity(Activity activity)
        {
            await DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(activity);
            return true;
        }
    }
}
