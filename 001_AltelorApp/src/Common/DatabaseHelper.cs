using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.Models;
using Altelor.Core.DataTransferObjects.App;
using SQLite;

namespace Altelor.App.Common
{
    /// <summary>
    /// The local SQLite database: one shared connection, the schema and keyed reads.
    /// </summary>
    public static class DatabaseHelper
    {
        /// <summary>
        /// Stored as the database's user_version by MigrateDatabase; raise it with the schema.
        /// </summary>
        private const int DatabaseVersion = 1;

        private static readonly Type[] TableTypes =
        {
            typeof(Setting), typeof(TransactionQueue), typeof(User), typeof(Site), typeof(SystemReference),
            typeof(Territory), typeof(CardType), typeof(Card), typeof(Address), typeof(Person), typeof(Activity),
            typeof(Location), typeof(ProductUnit), typeof(Product), typeof(ProductSite), typeof(ProductPriceLevel),
            typeof(ProductSupplier), typeof(AlternateProductID), typeof(ProductAssociation), typeof(KitItem),
            typeof(ProductPart), typeof(ProductLabel), typeof(ProductLabelLine), typeof(SaleShipment),
            typeof(SaleShipmentLine), typeof(ConsignmentDetail), typeof(StockTransferOut), typeof(StockTransferOutLine),
            typeof(PurchaseReceipt), typeof(PurchaseReceiptLine), typeof(Stocktake), typeof(StocktakeLine),
            typeof(StandardNote), typeof(MeterType), typeof(Machine), typeof(Meter), typeof(ServiceCall),
            typeof(ServiceCallActivity), typeof(ServiceCallActivityPart), typeof(ServiceCallMeterCount),
            typeof(Delivery), typeof(DeliveryLine), typeof(Note), typeof(ReportParameter), typeof(QueryFilter)
        };

        private static SQLiteAsyncConnection connection;

        public static string GetDatabasePath => Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "Altelor.db3");

        public static SQLiteAsyncConnection GetAsyncConnection()
        {
            return connection ?? (connection = new SQLiteAsyncConnection(GetDatabasePath));
        }

        /// <summary>
        /// Creates the missing tables and columns; existing rows are kept.
        /// </summary>
        public static async Task MigrateDatabase()
        {
            var dbConnection = GetAsyncConnection();
            await dbConnection.CreateTablesAsync(CreateFlags.None, TableTypes);
            await dbConnection.ExecuteAsync($"PRAGMA user_version = {DatabaseVersion}");
        }

        public static Task<int> GetVersion(SQLiteAsyncConnection dbConnection)
        {
            return dbConnection.ExecuteScalarAsync<int>("PRAGMA user_version");
        }

        /// <summary>
        /// Closes the connection and deletes the database file; MigrateDatabase must run before the
        /// database is used again.
        /// </summary>
        public static void Delete()
        {
            SQLiteAsyncConnection.ResetPool();
            connection = null;
            File.Delete(GetDatabasePath);
        }

        /// <summary>
        /// The row with the primary key, or null when key is null or no row has it.
        /// </summary>
        public static async Task<T> GetObjectByKey<T>(SQLiteAsyncConnection dbConnection, int? key) where T : new()
        {
            return key == null ? default : await dbConnection.FindAsync<T>(key.Value);
        }

        /// <summary>
        /// The row whose ServerOid column holds serverOid, or null.
        /// </summary>
        public static async Task<T> GetObjectByServerOid<T>(SQLiteAsyncConnection dbConnection, int? serverOid) where T : new()
        {
            if (serverOid == null) return default;
            var mapping = await dbConnection.GetMappingAsync<T>();
            return (await dbConnection.QueryAsync<T>($"SELECT * FROM \"{mapping.TableName}\" WHERE ServerOid = ? LIMIT 1", serverOid.Value)).FirstOrDefault();
        }

        /// <summary>
        /// The rows whose primary key is one of keys.
        /// </summary>
        public static async Task<List<T>> GetObjectsByKey<T>(SQLiteAsyncConnection dbConnection, IEnumerable<int> keys) where T : new()
        {
            var keyList = keys.Distinct().Cast<object>().ToArray();
            if (keyList.Length == 0) return new List<T>();
            var mapping = await dbConnection.GetMappingAsync<T>();
            return await dbConnection.QueryAsync<T>($"SELECT * FROM \"{mapping.TableName}\" WHERE \"{mapping.PK.Name}\" IN ({string.Join(",", keyList.Select(k => "?"))})", keyList);
        }

        /// <summary>
        /// The stored row with the same primary key as obj, or null.
        /// </summary>
        public static async Task<T> GetObject<T>(SQLiteAsyncConnection dbConnection, T obj) where T : new()
        {
            var mapping = await dbConnection.GetMappingAsync<T>();
            return await dbConnection.FindAsync<T>(mapping.PK.GetValue(obj));
        }

        /// <summary>
        /// Inserts or replaces every item in one transaction.
        /// </summary>
        public static Task InsertOrReplaceAllAsync(this SQLiteAsyncConnection dbConnection, IEnumerable items)
        {
            return dbConnection.RunInTransactionAsync(c =>
            {
                foreach (var item in items)
                {
                    c.InsertOrReplace(item);
                }
            });
        }
    }
}
