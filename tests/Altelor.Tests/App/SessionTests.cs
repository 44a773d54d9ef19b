#pragma warning disable xUnit1031
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Altelor.App;
using Altelor.App.BusinessLogic;
using Altelor.App.Enumerations;
using Altelor.Core.DataTransferObjects.App;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Altelor.Tests.App
{
	/// <summary>
	/// Shares the one AppFixture with the other "App" tests, which xUnit runs serially.
	/// </summary>
	[Collection("App")]
	public class SessionTests
	{
		readonly AppFixture app;
		public SessionTests(AppFixture app) { this.app = app; }

		/// <summary>
		/// The demo user's full menu, in display order.
		/// </summary>
		static readonly string[] All = { "Customers", "Products", "Deliveries", "Product Labels", "Stock Put Away", "Sale Shipment Picking", "Stocktakes", "Stock Transfer Picking", "Service Calls", "Settings", "About" };

		/// <summary>Another device (olive's) claims a shipment on the server.</summary>
		void OliveClaims(int shipment) => Assert.True(new HttpClient().PostAsync(app.Server.Url + "json/reply/AppSetSaleShipmentPicker", new StringContent(JsonConvert.SerializeObject(
			new { RequestHeader = new { UserName = "olive", Password = "olive123" }, SaleShipment = new { Oid = shipment } }))).Result.IsSuccessStatusCode);

		/// <summary>
		/// Formats local shipments as "oid:status" ordered by Oid, for example
		/// "1001:Picking,1003:Picking".
		/// </summary>
		string Shipments() => string.Join(",", app.Db.QueryAsync<SaleShipment>("SELECT * FROM SaleShipment ORDER BY Oid").Result.Select(s => $"{s.Oid}:{s.PickingStatus}"));

		/// <summary>
		/// Blocks until the item is stored in the local queue.
		/// </summary>
		void Enqueue(TransactionQueueItemType type, int target) => TransactionQueueHelper.Enqueue(type, target, null).Wait();

		void Settings(string item)
		{
			app.OpenMenu("Settings");
			app.WaitFor("Settings");
			// A null item only opens Settings and taps nothing.
			if (item != null) app.Host.Click(item);
			app.Host.PumpUntilIdle();
		}

		[Fact]
		public void LogOnToDemoSystemReachesMainMenu()
		{
			app.LogOn();
			Assert.Equal(All, app.Rows());
			// Logging on registers exactly one workstation on the server.
			Assert.Single(app.Store.Workstations);
		}

		[Theory]
		[InlineData("store", "store123", "Product Labels,Stock Put Away,Sale Shipment Picking,Stocktakes,Stock Transfer Picking")]
		[InlineData("tech", "tech123", "Service Calls")]
		[InlineData("driver", "driver123", "Deliveries")]
		public void LogOnToOwnServerShowsMenuOfUsersRoles(string user, string password, string roleItems)
		{
			app.LogOn(user, password);
			// Every user gets Customers and Products, then the items of their roles, then Settings
			// and About.
			Assert.Equal(new[] { "Customers", "Products" }.Concat(roleItems.Split(',')).Concat(new[] { "Settings", "About" }), app.Rows());
			Assert.Equal(user, AltelorApplication.LoggedUser.UserName);
		}

		[Fact]
		public void LogOnRefusesMissingFieldsAndWrongPassword()
		{
			var host = app.Start();
			host.Click("Login to your own system");
			app.WaitFor("LogOn");
			// Each pass taps Log On while the next field is still empty, which raises that field's
			// required dialog, and then fills it. After the loop every field is filled, but the
			// password is wrong.
			foreach (var (field, text) in new[] { ("ServerHostEntry", "localhost:8206"), ("UsernameEntry", "store"), ("PasswordEntry", "wrong") })
			{
				host.Click("Log On");
				host.PumpUntilIdle();
				host.Type(field, text);
			}
			// Failed attempts save no settings.
			Assert.Empty(app.Db.QueryAsync<Setting>("SELECT * FROM Setting").Result);
			host.Click("Log On");
			app.WaitFor("LogOn");
			Assert.Equal(new[] { "Server Host is Required", "User Name is Required", "Password is Required" }, host.Dialogs.Take(3).Select(d => d.Title));
			Assert.Equal("Invalid user name or password.", host.Dialogs.Last().Message);
			Assert.Null(AltelorApplication.LoggedUser);
			Assert.Empty(app.Store.Workstations);
		}

		[Fact]
		public void ReopenResumesSignedInAndReplaysQueueOnReconnect()
		{
			var host = app.LogOn("store", "store123");
			// The item is queued while offline, so the restart must resume with it still unsent.
			Connectivity.SetNetworkAccess(NetworkAccess.None);
			Enqueue(TransactionQueueItemType.EndStockTransferOutPicking, 2001);
			host.Restart(keepData: true);
			// Restarting with the data kept goes straight to the menu, with no new logon.
			app.WaitFor("Menu");
			Assert.Contains("Stock Transfer Picking", app.Rows());
			Assert.False(app.Store.Data.StockTransferOuts.Single(t => t.Oid == 2001).IsDeleted);
			Connectivity.SetNetworkAccess(NetworkAccess.Internet);
			host.PumpUntilIdle();
			// Restoring the network replays the queued item, which ends the transfer on the
			// server.
			Assert.True(app.Store.Data.StockTransferOuts.Single(t => t.Oid == 2001).IsDeleted);
		}

		[Fact]
		public void OpenMenuItemRefreshesItsAreaData()
		{
			app.LogOn("store", "store123");
			OliveClaims(1001);
			// Backdates every LastRefreshed setting by 20 minutes so that opening the area
			// refreshes its data.
			app.Db.ExecuteAsync("UPDATE Setting SET Value = ? WHERE Name LIKE '%LastRefreshed'", DateTime.Now.AddMinutes(-20).ToString()).Wait();
			app.OpenMenu("Sale Shipment Picking");
			app.WaitFor("Sale Shipment Picking");
			// The claim made from the other device now shows in the list as Picking.
			Assert.Contains(app.Rows(), r => r.Contains("10001") && r.Contains("(Picking)"));
		}

		[Fact]
		public void SettingsShowsHostUserEnvironmentAndSite()
		{
			app.LogOn("store", "store123", "Test");
			Settings(null);
			foreach (var text in new[] { "localhost", "store", "Test", "MAIN" }) Assert.NotNull(app.Host.Find<Label>(text));
		}

		[Fact]
		public void SyncDataDifferentialThenFullDownloadsAgain()
		{
			var host = app.LogOn();
			Settings(null);
			app.Db.ExecuteAsync("DELETE FROM SaleShipment WHERE Oid = 1002").Wait();
			app.Db.ExecuteAsync("DELETE FROM Note").Wait();
			int Notes() => app.Db.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM Note").Result;
			OliveClaims(1001);
			host.AnswerWith("Differential");
			host.Click("Sync Data");
			host.PumpUntilIdle();
			// Differential sync brings back only the changed shipment 1001. Locally deleted 1002
			// and the notes stay missing.
			Assert.Equal(("1001:Picking,1003:Picking", 0), (Shipments(), Notes()));
			host.AnswerWith("Full");
			host.Click("Sync Data");
			host.PumpUntilIdle();
			// Full sync restores 1002 and every note on the server.
			Assert.Equal(("1001:Picking,1002:None,1003:Picking", app.Store.Data.Notes.Count), (Shipments(), Notes()));
			// Each sync asks for a confirm first.
			Assert.Equal(new[] { "Confirm", "Confirm" }, host.Dialogs.Select(d => d.Kind));
		}

		[Fact]
		public void ExportDatabaseWritesTheFile()
		{
			app.LogOn("store", "store123");
			Settings("Export Database");
			// Export writes exactly one file into the Export folder, which opens as an SQLite
			// database.
			var file = Assert.Single(Directory.GetFiles(Path.Combine(app.Host.DataFolder, "Export")));
			using var exported = new SQLite.SQLiteConnection(file);
			Assert.Equal("store", exported.ExecuteScalar<string>("SELECT Value FROM Setting WHERE Name = 'UserName'"));
		}

		[Fact]
		public void UploadDatabaseStoresItOnServerAndShowsName()
		{
			app.LogOn("store", "store123");
			Settings("Upload Database");
			var name = Assert.Single(app.Store.Uploads);
			// The server keeps one named, non-empty upload and the dialog shows its name.
			Assert.True(new FileInfo(Path.Combine(app.Server.DataDirectory, "uploads", name)).Length > 0);
			Assert.Equal("Filename: " + name, app.Host.Dialogs.Last().Message);

			// With the server down the error is shown and nothing is left hanging.
			app.StopServer();
			Settings("Upload Database");
			// With the server stopped, the failure appears as a dialog and no unhandled error is
			// recorded.
			Assert.Equal(("Unable to Connect", 0), (app.Host.Dialogs.Last().Title, app.Host.Errors.Count));
		}

		[Fact]
		public void LocationsListAndSearch()
		{
			app.LogOn("store", "store123");
			Settings("Locations");
			app.WaitFor("Locations");
			Assert.Equal(6, app.Rows().Length);
			app.Host.Type("SearchBar", "north");
			app.Host.PumpUntilIdle();
			// The search narrows the locations to N01 and N02.
			Assert.Equal(new[] { "N01", "N02" }, app.Rows().Select(r => r.Split(" | ")[0]));
		}

		[Fact]
		public void SystemReferencesListAndSearch()
		{
			app.LogOn("store", "store123");
			Settings("System References");
			app.WaitFor("System References");
			Assert.Equal(12, app.Rows().Length);
			app.Host.Type("SearchBar", "IFS");
			app.Host.PumpUntilIdle();
			Assert.Equal(new[] { "IFS-ENABLED-MOBILE | True", "IFS-ENABLED-SHIPMENTS | True", "IFS-ITEMS-MOBILE-POS | Carton;Pallet;Satchel" }, app.Rows());
		}

		[Fact]
		public void TransactionQueueListsFiltersFailedAndResends()
		{
			var host = app.LogOn("store", "store123");
			Enqueue(TransactionQueueItemType.EndStockTransferOutPicking, 2001);
			Settings("Transaction Queue");
			app.WaitFor("Transaction Queues");
			host.Click("Execute");
			host.PumpUntilIdle();
			Assert.True(app.Store.Data.StockTransferOuts.Single(t => t.Oid == 2001).IsDeleted);
			app.StopServer();
			Enqueue(TransactionQueueItemType.EndStockPutAway, 3001);
			host.Click("Execute");
			host.PumpUntilIdle();
			// With the server stopped the second item fails, so the list holds both the posted and
			// the failed row.
			Assert.Equal(2, app.Rows().Length);
			host.AnswerWith("Failed");
			host.Click("Filter");
			host.PumpUntilIdle();
			var failed = Assert.Single(app.Rows());
			// The failed item stays Open, so Execute can send it again.
			Assert.Contains("EndStockPutAway | 3001 | Open", failed);
			app.StartServer();
			host.Click("Execute");
			host.PumpUntilIdle();
			Assert.True(app.Store.Data.PurchaseReceipts.Single(r => r.Oid == 3001).IsDeleted);
			// Once it is sent, the Failed filter shows no rows.
			Assert.Empty(app.Rows());
		}

		[Fact]
		public void LogOffClearsUserAndLocalDataAndShowsWelcome()
		{
			var host = app.LogOn("store", "store123");
			host.AnswerWith("Yes");
			// The queued Yes confirms the log off.
			Settings("Log Off");
			app.WaitFor("Welcome");
			Assert.Null(AltelorApplication.LoggedUser);
			// Logging off empties local tables such as Card.
			Assert.Empty(app.Db.QueryAsync<Card>("SELECT * FROM Card").Result);
			host.Restart(keepData: true);
			// After a restart the app still starts at Welcome, because nobody is signed in.
			app.WaitFor("Welcome");
		}

		[Fact]
		public void NextUserAfterLogOffGetsTheirOwnMenu()
		{
			var host = app.LogOn("store", "store123");
			host.AnswerWith("Yes");
			Settings("Log Off");
			app.WaitFor("Welcome");
			app.SignIn("driver", "driver123");
			app.WaitFor("Menu");
			Assert.Equal(new[] { "Customers", "Products", "Deliveries", "Settings", "About" }, app.Rows());
		}

		[Fact]
		public void AboutShowsVersionDatabaseVersionAndDevice()
		{
			app.LogOn("store", "store123");
			app.OpenMenu("About");
			app.WaitFor("About");
			Assert.Equal(VersionTracking.CurrentVersion, app.Host.Find<Label>("VersionLabel").Text);
			Assert.Equal("1", app.Host.Find<Label>("DatabaseVersionLabel").Text);
			Assert.Equal(DeviceInfo.Name, app.Host.Find<Label>("DeviceIDLabel").Text);
		}

		[Fact]
		public void ScannedProductBarcodeOpensProductWhereScreenIgnoresIt()
		{
			var host = app.LogOn("store", "store123");
			Settings(null);
			// An unknown code leaves the Settings screen in place. A known product code opens that
			// product without any dialog.
			host.Scan("9399999999999");
			app.WaitFor("Settings");
			host.Scan("9300000000028");
			app.WaitFor("Product");
			Assert.NotNull(host.Find<Label>("PAPER-A4"));
			Assert.Empty(host.Dialogs);
		}
	}
}
