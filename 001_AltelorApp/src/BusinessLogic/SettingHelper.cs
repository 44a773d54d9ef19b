using System;
using System.Threading.Tasks;
using Altelor.App.Common;
using Altelor.Core;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using SQLite;

namespace Altelor.App.BusinessLogic
{
    /// <summary>
    /// Name/value settings kept in the local Setting table: the connection details, the logged
    /// user and the per-data-set LastUpdated/LastRefreshed times (stored with DateTime.ToString()).
    /// </summary>
    public static class SettingHelper
    {
        /// <summary>
        /// Minutes before a data set is downloaded again without being forced.
        /// </summary>
        public const int DataRefreshInterval = 15;

        /// <summary>
        /// Minutes before fast-changing data (sale shipments) is downloaded again.
        /// </summary>
        public const int ShortDataRefreshInterval = 5;

        /// <summary>
        /// Milliseconds a download waits for another run of the same download to finish.
        /// </summary>
        public const int TimeoutMaxWait = 50;

        /// <summary>
        /// True when the user logged on to their own server rather than the demo system.
        /// </summary>
        public static bool UsedOwnSystem { get; set; }

        /// <summary>
        /// Copies the stored connection details into AppServiceHelper.
        /// </summary>
        public static async Task LoadSettings()
        {
            AppServiceHelper.HostName = (await GetAsync("HostName"))?.Value;
            AppServiceHelper.Port = (await GetAsync("Port"))?.Value;
            AppServiceHelper.UserName = (await GetAsync("UserName"))?.Value;
            AppServiceHelper.Password = (await GetAsync("Password"))?.Value;
            Enum.TryParse((await GetAsync("Environment"))?.Value, out AltelorEnvironment environment);
            AppServiceHelper.Environment = environment;
            bool.TryParse((await GetAsync("UsedOwnSystem"))?.Value, out bool usedOwnSystem);
            UsedOwnSystem = usedOwnSystem;
        }

        /// <summary>
        /// Stores the connection details of a successful log on, with the workstation the server
        /// registered for this device.
        /// </summary>
        public static async Task SaveServiceSettingsToDb(int workstationOid)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            await SetAsync(dbConnection, "HostName", AppServiceHelper.HostName);
            await SetAsync(dbConnection, "Port", AppServiceHelper.Port);
            await SetAsync(dbConnection, "UserName", AppServiceHelper.UserName);
            await SetAsync(dbConnection, "Password", AppServiceHelper.Password);
            await SetAsync(dbConnection, "Environment", AppServiceHelper.Environment.ToString());
            await SetAsync(dbConnection, "WorkstationOid", workstationOid.ToString());
        }

        public static Task<Setting> GetAsync(string name)
        {
            return GetAsync(DatabaseHelper.GetAsyncConnection(), name);
        }

        private static Task<Setting> GetAsync(SQLiteAsyncConnection dbConnection, string name)
        {
            return dbConnection.Table<Setting>().Where(s => s.Name == name).FirstOrDefaultAsync();
        }

        /// <summary>
        /// The stored setting, or a new one with no value that is stored first.
        /// </summary>
        public static async Task<Setting> GetOrCreateAsync(SQLiteAsyncConnection dbConnection, string name)
        {
            var setting = await GetAsync(dbConnection, name);
            if (setting == null)
            {
                setting = new Setting { Name = name };
                await dbConnection.InsertOrReplaceAsync(setting);
            }
            return setting;
        }

        public static Task SetAsync(Setting setting)
        {
            return DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(setting);
        }

        public static Task SetAsync(SQLiteAsyncConnection dbConnection, string name, string value)
        {
            return dbConnection.InsertOrReplaceAsync(new Setting { Name = name, Value = value });
        }

        /// <summary>
        /// The stored time, or MinValue when the setting is missing, empty or not a time.
        /// </summary>
        public static async Task<DateTime> GetDateTimeAsync(SQLiteAsyncConnection dbConnection, string name)
        {
            return ParseDateTime((await GetAsync(dbConnection, name))?.Value);
        }

        /// <summary>
        /// The time a data set was last downloaded up to; MinValue (download everything) when
        /// fullRefresh is set or no time is stored.
        /// </summary>
        public static Task<DateTime> GetLastUpdatedDateTime(SQLiteAsyncConnection dbConnection, Setting setting, bool fullRefresh = false)
        {
            return Task.FromResult(fullRefresh ? DateTime.MinValue : ParseDateTime(setting?.Value));
        }

        public static async Task<DateTime> GetLastUpdatedDateTime(SQLiteAsyncConnection dbConnection, string name, bool fullRefresh = false)
        {
            return await GetLastUpdatedDateTime(dbConnection, await GetAsync(dbConnection, name), fullRefresh);
        }

        /// <summary>
        /// The server's clock, or the device's when the server gives none (offline).
        /// </summary>
        public static async Task<DateTime> GetServerTimeAsync()
        {
            var response = await AppServiceHelper.SendAsync<AppGetServerTime, AppGetServerTimeResponse>(new AppGetServerTime(), true);
            return response?.ServerTime ?? DateTime.Now;
        }

        private static DateTime ParseDateTime(string value)
        {
            return DateTime.TryParse(value, out DateTime dateTime) ? dateTime : DateTime.MinValue;
        }
    }
}
