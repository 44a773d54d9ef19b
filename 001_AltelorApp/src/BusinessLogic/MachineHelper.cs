/*
 * Keeps the local Machine and Meter tables in step with the app service and reads machines back
 * from them. DownloadAsync runs only when forced or when the refresh interval has passed since
 * MachineLastRefreshed. It asks for changes since MachineLastUpdated, stores live machines and
 * their meters, and deletes machines flagged as deleted. It then moves MachineLastUpdated to the
 * time captured at its start. The read methods each get a connection from DatabaseHelper, and some
 * fill only a few columns.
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
using System.Text;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class MachineHelper
    {
        #region Methods

        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator)
        {
            try
            {
                // Taken before the request, so the next LastUpdated is no later than the moment
                // this download began.
                DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                SQLiteAsyncConnection dbConnection = DatabaseHelper.GetAsyncConnection();

                var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "MachineLastUpdated");
                DateTime lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting);

                DateTime lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection,
                    "MachineLastRefreshed");

                // The interval is in minutes: if it were 15 and the last refresh was at 10:00, an
                // unforced call at 10:10 does nothing and one at 10:15 downloads.
                if (forceFresh || lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) <= DateTime.Now)
                {
                    // The refresh stamp is written before the request, so a failed download still
                    // waits a full interval before the next unforced try.
                    await SettingHelper.SetAsync(dbConnection, "MachineLastRefreshed",
                        DateTime.Now.ToString());

                    if (loadingIndicator)
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.ShowLoading("Downloading machines...",
                            AltelorApplication.DefaultMaskType);
                    }

                    AppGetMachinesResponse response =
                        await AppServiceHelper.SendAsync<AppGetMachines, AppGetMachinesResponse>(new AppGetMachines
                        {
                            RequestHeader = AppServiceHelper.GetRequestHeader(),
                            LastUpdated = lastUpdated
                        });

                    if (response?.Machines != null)
                    {
                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection,
                            response.Machines.Where(l => !l.IsDeleted));

                        // Meters arrive inside their machine. They are flattened into one sequence
                        // and stored, skipping machines marked deleted and machines with no meter
                        // list.
                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection,
                            response.Machines.Where(m1 => !m1.IsDeleted && m1.Meters != null)
                                .SelectMany(m1 => m1.Meters, (m1, m2) => m2));

                        // Delete records with IsDeleted = true
                        foreach (Machine theDeletedMachine in response.Machines.Where(l => l.IsDeleted))
                        {
                            await dbConnection.DeleteAsync(theDeletedMachine);
                        }
                    }

                    // A null response or machine list leaves MachineLastUpdated unchanged, so the
                    // next download asks again from the same point.
                    if (setting != null && response?.Machines != null)
                    {
                        setting.Value = localTime.ToString();
                        await SettingHelper.SetAsync(setting);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, so callers see no difference
                // between failure and success.
                AltelorMaster.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Only Oid, MachineID and Name are filled; other properties keep their defaults.
        /// </summary>
        public static async Task<List<Machine>> GetLookupMachines()
        {
            return await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<Machine>("select Oid, MachineID, Name from Machine ORDER BY Name");
        }

        public static async Task<List<Machine>> GetMachines(Card card)
        {
            // Matches machines whose Customer is the card's Oid, newest modification first.
            string query = "select Oid, MachineID, Name from Machine where Customer = ?"
                + " ORDER BY LastModifiedAt DESC";
            return await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<Machine>(query, card.Oid);
        }

        public static async Task<Machine> GetMachineUsingId(int oid)
        {
            AsyncTableQuery<Machine> query = DatabaseHelper.GetAsyncConnection()
                            .Table<Machine>()
                            .Where(machine => machine.Oid == oid);

            // Null when no machine has that Oid.
            return await query.FirstOrDefaultAsync();
        }

        public static async Task<bool> SaveMachine(Machine machine)
        {
            // A stored row with the same primary key is replaced. The result is true whenever no
            // exception is thrown.
            await DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(machine);
            return true;
        }

        public static async Task<List<Machine>> GetMachinesAsync(string searchString)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT * FROM Machine");

            sb = sb.Append(" ORDER BY MachineID");
            return await DatabaseHelper.GetAsyncConnection()
                .QueryAsync<Machine>(sb.ToString());            
        }

        #endregion Methods
    }
}
