/*
 * Drives the app through the test host to check purchase receipt put-away and stocktakes, with the
 * local database and server store held by the shared AppFixture. Screens are awaited through
 * app.WaitFor with a page title rather than a view type. xUnit disposes the class after each test,
 * so Dispose fails any test in which an exception reached the UI loop. StartPutAway and
 * NewStocktake bring a test to its first working screen, and the tests then compare local rows,
 * server records and screen text.
 */
using System.Linq;
using System.Net.Http;
using Altelor.App;
using Altelor.App.BusinessLogic;
using Altelor.App.Views.Stocktakes;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace Altelor.Tests.App
{
	/// <summary>
	/// Shares the "App" collection so these tests do not run alongside the picking tests on the
	/// same host.
	/// </summary>
	[Collection("App")]
	public class PutAwayStocktakeTests : System.IDisposable
	{
		readonly AppFixture app;
		public PutAwayStocktakeTests(AppFixture app) { this.app = app; }
		/// <summary>No exception reached the UI loop on the way.</summary>
		public void Dispose() => Assert.True(app.Host.Errors.Count == 0, string.Join("\n", app.Host.Errors));

		void Click(string text) { app.Host.Click(text); app.Host.PumpUntilIdle(10000); }
		void Tap(string name) { app.Host.Find<Button>(name).SendClicked(); app.Host.PumpUntilIdle(10000); }
		void Scan(string code) { app.Host.Scan(code); app.Host.PumpUntilIdle(10000); }
		void Filter(string filter) { app.Host.AnswerWith(filter); Click("Filter"); }
		/// <summary>
		/// Buttons are included because the location and product pickers show their choice as
		/// button text.
		/// </summary>
		string Text(string name) => app.Host.Find<Element>(name) switch { Button b => b.Text, Label l => l.Text, Entry e => e.Text, var x => x?.ToString() };
		string Said => app.Host.Dialogs.Last().Message;
		/// <summary>
		/// Keeps the first column without its prefix, so "PURREC # 30001" becomes "30001".
		/// </summary>
		string[] Receipts() => app.Rows().Select(r => r.Split(" | ")[0].Replace("PURREC # ", "")).ToArray();
		/// <summary>
		/// Formats each line as product:quantity@location in Oid order. A null location prints as
		/// empty, as in "503:4@".
		/// </summary>
		static string Lines(System.Collections.Generic.IEnumerable<PurchaseReceiptLine> lines) =>
			string.Join(",", lines.OrderBy(l => l.Oid).Select(l => $"{l.ProductOid}:{l.UnitQuantityReceived:0}@{l.PutAwayLocationOid}"));
		string LocalLines() => Lines(app.Db.Table<PurchaseReceiptLine>().Where(l => l.PurchaseReceiptOid == 3001).ToListAsync().Result);

		/// <summary>Another device claims a receipt on the server.</summary>
		void ClaimOnServer(string user, string password, int receipt) => Assert.True(new HttpClient().PostAsync(app.Server.Url + "json/reply/AppSetPurchaseReceiptPicker", new StringContent(JsonConvert.SerializeObject(
			new { RequestHeader = new { UserName = user, Password = password }, PurchaseReceipt = new { Oid = receipt } }))).Result.IsSuccessStatusCode);

		void OpenPutAway(string user, string password)
		{
			app.LogOn(user, password);
			app.OpenMenu("Stock Put Away");
			app.WaitFor("Stock Put Away");
		}

		/// <summary>Store opens unassigned receipt 30001 and, unless another has claimed it, starts put-away on its first line.</summary>
		void StartPutAway(bool claimedByOlive = false)
		{
			OpenPutAway("store", "store123");
			Filter("Unassigned");
			// The claim is made after the list has loaded, so the device still shows 30001 as
			// unassigned and only the server can refuse.
			if (claimedByOlive) ClaimOnServer("olive", "olive123", 3001);
			app.Host.Row("# 30001");
			app.WaitFor("Purchase Receipt");
			// "Yes" is queued before the click so any question raised by Start Put Away is
			// answered.
			app.Host.AnswerWith("Yes");
			Click("Start Put Away");
			// A refused claim stays on the receipt page, so the line page is awaited only when
			// nothing is refused.
			if (!claimedByOlive) app.WaitFor("Purchase Receipt Line");
		}

		/// <summary>
		/// Olive's first list shows only 30002, Unassigned shows only 30001 and All shows both.
		/// After store claims 3001 on the server, a refresh leaves Unassigned empty.
		/// </summary>
		[Fact]
		public void FindReceiptsByFilterSearchAndRefresh()
		{
			OpenPutAway("olive", "olive123");
			Assert.Equal(new[] { "30002" }, Receipts());
			Filter("Unassigned");
			Assert.Equal(new[] { "30001" }, Receipts());
			Filter("All");
			Assert.Equal(new[] { "30002", "30001" }, Receipts());
			app.Host.Type("SearchBar", "30001");
			app.Host.PumpUntilIdle();
			Assert.Equal(new[] { "30001" }, Receipts());
			ClaimOnServer("store", "store123", 3001);
			Filter("Unassigned");
			Click("Refresh List");
			Assert.Empty(Receipts());
		}

		/// <summary>
		/// The claim sets picker 2 and Picking on the server and locally, and the first line shows
		/// 2 received.
		/// </summary>
		[Fact]
		public void StartPutAwayClaimsReceiptOnServer()
		{
			StartPutAway();
			var receipt = app.Store.Data.PurchaseReceipts.Single(r => r.Oid == 3001);
			Assert.Equal((2, PutAwayStatus.Picking), (receipt.PickerOid.Value, receipt.PutAwayStatus));
			Assert.Equal(PutAwayStatus.Picking, app.Db.FindAsync<PurchaseReceipt>(3001).Result.PutAwayStatus);
			Assert.Equal("2", Text("UnitQuantityReceivedLabel"));
		}

		/// <summary>
		/// The server keeps olive's picker 5, and the local receipt stays Ready.
		/// </summary>
		[Fact]
		public void ReceiptClaimedByAnotherUserIsRefusedWithTheirName()
		{
			StartPutAway(claimedByOlive: true);
			Assert.Equal("Purchase receipt '30001' has already been picked by 'olive'", Said);
			Assert.Equal(5, app.Store.Data.PurchaseReceipts.Single(r => r.Oid == 3001).PickerOid);
			Assert.Equal(PutAwayStatus.Ready, app.Db.FindAsync<PurchaseReceipt>(3001).Result.PutAwayStatus);
		}

		/// <summary>
		/// Confirm needs a location and then a product scan. After a wrong product the flag shows
		/// "No", and after the right one "Yes". Confirming stores 401 on the first line only and
		/// moves to the 4-unit line, where Default selects RECV.
		/// </summary>
		[Fact]
		public void PutAwayLineChecksLocationAndProduct()
		{
			StartPutAway();
			Click("Confirm");
			Assert.Equal("Please scan/pick a put away location.", Said);
			Scan("W|Z99");
			Assert.Equal("Unknown bar code 'W|Z99'.", Said);
			Scan("W|A01");
			Assert.Equal("A01", Text("PutAwayLocationButton"));
			Click("Confirm");
			Assert.Equal("Product scanned is not checked, please scan the product.", Said);
			Scan("9300000000035");
			Assert.Equal("Scanned product doesn't match line product.", Said);
			Assert.Equal("No", Text("ProductScannedLabel"));
			Scan("9300000000028");
			Assert.Equal("Yes", Text("ProductScannedLabel"));
			Click("Confirm");
			Assert.Equal("501:2@401,503:4@", LocalLines());
			Assert.Equal("4", Text("UnitQuantityReceivedLabel"));
			Click("Default");
			Assert.Equal("RECV", Text("PutAwayLocationButton"));
		}

		/// <summary>
		/// Splitting 2 out of 2 is refused. Splitting 1 leaves 1 on the line and adds a new 1-unit
		/// line with the highest Oid, so the total received stays 2.
		/// </summary>
		[Fact]
		public void SplitLineKeepsQuantitiesAddingUp()
		{
			StartPutAway();
			app.Host.AnswerWith("2");
			Tap("SplitButton");
			Assert.Equal("Invalid quantity 2", Said);
			app.Host.AnswerWith("1");
			Tap("SplitButton");
			Assert.Equal("501:1@,503:4@,501:1@", LocalLines());
			Assert.Equal("1", Text("UnitQuantityReceivedLabel"));
			Assert.Contains(app.Rows(), r => r.Contains("1 of BOX"));
		}

		/// <summary>
		/// The split part goes to A01. Going by the result, the loop then sends the split line to
		/// A02 and the 4-unit line to B01, skipping the product scan and confirming. Declining to
		/// end leaves the receipt Picked with no server locations until End Put Away sends them,
		/// deletes the receipt and moves the stock.
		/// </summary>
		[Fact]
		public void EndPutAwaySendsLocationsAndMovesStock()
		{
			StartPutAway();
			app.Host.AnswerWith("1");
			Tap("SplitButton");
			Scan("W|A01");
			Scan("9300000000028");
			Click("Confirm");
			foreach (var code in new[] { "A02", "B01" })
			{
				Tap("PutAwayLocationButton");
				app.WaitFor("Select Location");
				app.Host.Row(code);
				app.WaitFor("Purchase Receipt Line");
				Click("Skip");
				app.Host.AnswerWith("No");
				Click("Confirm");
			}
			Assert.Equal("All the lines are scanned, do you want to end stock put away?", Said);
			app.WaitFor("Stock Put Away");
			Filter("Picked");
			Assert.Equal(new[] { "30001" }, Receipts());
			Assert.Empty(app.Store.Data.PurchaseReceipts.Single(r => r.Oid == 3001).Lines.Where(l => l.PutAwayLocationOid != null));
			app.Host.Row("# 30001");
			app.WaitFor("Purchase Receipt");
			Click("End Put Away");
			var receipt = app.Store.Data.PurchaseReceipts.Single(r => r.Oid == 3001);
			Assert.True(receipt.IsDeleted);
			Assert.Equal("501:1@401,503:4@403,501:1@402", Lines(receipt.Lines));
			decimal At(int product, int location) => app.Store.Data.ProductLocations.Single(l => l.Product == product && l.Location == location).QuantityOnHand;
			Assert.Equal((132m, 12m, 0m, 34m), (At(501, 401), At(501, 402), At(501, 404), At(503, 403)));
			app.WaitFor("Stock Put Away");
			Filter("All");
			Click("Refresh List");
			Assert.Equal(new[] { "30002" }, Receipts());
			// The helper's task is pumped until done before reading Result.
			var shown = ProductLocationHelper.GetQuantityInLocationAsync(501, 401);
			app.Host.PumpUntil(() => shown.IsCompleted, 10000);
			Assert.Equal(132m, shown.Result);
		}

		void OpenStocktakes()
		{
			app.LogOn("store", "store123");
			app.OpenMenu("Stocktakes");
			app.WaitFor("Stocktakes");
		}

		void NewStocktake()
		{
			OpenStocktakes();
			Click("New");
			app.WaitFor("Stocktake");
		}

		/// <summary>
		/// Lists every local stocktake line in table order as product:quantity@location.
		/// </summary>
		string StocktakeLines() => string.Join(",", app.Db.Table<StocktakeLine>().ToListAsync().Result.Select(l => $"{l.ProductID}:{l.QuantityCounted:0}@{l.LocationOid}"));

		/// <summary>
		/// The user's site is changed after logging on. Site 2 raises the stocktake-mode alert, and
		/// site 0 cannot be resolved. Either way the app stays on the list and creates no
		/// stocktake.
		/// </summary>
		[Theory]
		[InlineData(2, "Please start stocktake in Altelor before proceeding")]
		[InlineData(0, "Unable to determine the current site.")]
		public void NewStocktakeNeedsSiteWithStocktakeMode(int site, string alert)
		{
			OpenStocktakes();
			AltelorApplication.LoggedUser.SiteOid = site;
			Click("New");
			Assert.StartsWith(alert, Said);
			Assert.Equal("Stocktakes", app.Host.CurrentPage.Title);
			Assert.Empty(app.Db.Table<Stocktake>().ToListAsync().Result);
		}

		/// <summary>
		/// A new stocktake is Counting in Adhoc mode, and its reference starts with the site code
		/// MAIN.
		/// </summary>
		[Fact]
		public void NewStocktakeOpensCountAtUsersSite()
		{
			NewStocktake();
			var stocktake = Assert.Single(app.Db.Table<Stocktake>().ToListAsync().Result);
			Assert.Equal((StocktakeStatus.Counting, ClearStockMode.Adhoc), (stocktake.Status, stocktake.ClearStockMode));
			Assert.StartsWith("MAIN", stocktake.ReferenceNumber);
			Assert.Equal("Adhoc", app.Host.Find<Picker>("ClearStockModePicker").SelectedItem);
		}

		/// <summary>
		/// Add Item before a scan is refused, and so is an unknown location. Two PAPER-A4 scans at
		/// A01 give 24, and the pen scan raises the new-product prompt. A product and location
		/// chosen from lookups add STAPLER 3 at B01. Remove Item deletes that line and puts its
		/// values back in the fields.
		/// </summary>
		[Fact]
		public void CountByScanAndLookupBuildsLines()
		{
			NewStocktake();
			Click("Add Item");
			Assert.Equal("Please scan the product.", Said);
			Scan("W|Z99");
			Assert.Equal("Unknown location barcode 'Z99'.", Said);
			Scan("W|A01");
			Scan("9300000000028");
			Scan("9300000000028");
			Scan("9300000000035");
			Assert.StartsWith("You have scanned a new product", Said);
			Assert.Equal(("PAPER-A4", "24"), (Text("ProductButton"), Text("QuantityEntry")));
			Click("Add Item");
			Tap("ProductButton");
			app.WaitFor("Select Product");
			app.Host.Type("SearchBar", "stapler");
			app.Host.PumpUntilIdle();
			app.Host.Row("STAPLER");
			app.WaitFor("Stocktake");
			Tap("LocationButton");
			app.WaitFor("Select Location");
			app.Host.Row("B01");
			app.WaitFor("Stocktake");
			app.Host.Type("QuantityEntry", "3");
			Click("Add Item");
			Assert.Equal(new[] { "PAPER-A4 | 24 at location A01", "STAPLER | 3 at location B01" }, app.Rows());
			Assert.Equal("PAPER-A4:24@401,STAPLER:3@403", StocktakeLines());
			app.Host.Row("STAPLER");
			Click("Remove Item");
			Assert.Equal(("STAPLER", "B01", "3"), (Text("ProductButton"), Text("LocationButton"), Text("QuantityEntry")));
			Assert.Equal("PAPER-A4:24@401", StocktakeLines());
		}

		/// <summary>
		/// Submit with no lines is refused. With the server stopped, submitting shows "Unable to
		/// Connect", keeps the count at Counting and leaves no UI error. Once the server is back
		/// the count is sent in Immediately mode and marked Submitted. Opened again, it is
		/// read-only, with no toolbar items or Add Item button.
		/// </summary>
		[Fact]
		public void SubmitSendsStocktakeThenShowsItReadOnly()
		{
			NewStocktake();
			app.Host.AnswerWith("Yes");
			Click("Submit");
			Assert.Equal("Lines are required for this stocktake", Said);
			Scan("W|A02");
			Scan("9300000000035");
			Click("Add Item");
			app.Host.Type("ClearStockModePicker", "Immediately");
			// With the server down the count stays open for another try, and the error is shown.
			app.StopServer();
			app.Host.AnswerWith("Yes");
			Click("Submit");
			Assert.Equal(("Unable to Connect", 0), (app.Host.Dialogs.Last().Title, app.Host.Errors.Count));
			Assert.Equal(StocktakeStatus.Counting, app.Db.Table<Stocktake>().FirstAsync().Result.Status);
			app.StartServer();
			app.Host.AnswerWith("Yes");
			Click("Submit");
			app.WaitFor("Stocktakes");
			var sent = Assert.Single(app.Store.Stocktakes);
			Assert.Equal(ClearStockMode.Immediately, sent.ClearStockMode);
			Assert.Equal("502:1@402", string.Join(",", sent.Lines.Select(l => $"{l.Product}:{l.QuantityCounted:0}@{l.LocationOid}")));
			Assert.Equal(StocktakeStatus.Submitted, app.Db.Table<Stocktake>().FirstAsync().Result.Status);
			Assert.EndsWith("Submitted", Assert.Single(app.Rows()));
			app.Host.Row("0");
			var page = Assert.IsType<StocktakeDetailView>(app.WaitFor("Stocktake"));
			Assert.NotNull(app.Host.Find<Label>("Immediately"));
			Assert.Equal(new[] { "PEN-BLUE | 1 at location A02" }, app.Rows());
			Assert.Empty(page.ToolbarItems);
			Assert.Null(app.Host.Find<Button>("Add Item"));
		}

		/// <summary>
		/// Deleting after confirmation removes the stocktake, its lines and its list row.
		/// </summary>
		[Fact]
		public void DeleteStocktakeRemovesItAndItsLines()
		{
			NewStocktake();
			Scan("W|A02");
			Scan("9300000000035");
			Click("Add Item");
			app.Host.AnswerWith("Yes");
			Click("Delete");
			app.WaitFor("Stocktakes");
			Assert.Empty(app.Db.Table<Stocktake>().ToListAsync().Result);
			Assert.Empty(app.Db.Table<StocktakeLine>().ToListAsync().Result);
			Assert.Empty(app.Rows());
		}
	}
}
