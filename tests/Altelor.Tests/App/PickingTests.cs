/*
 * Drives the app through a test host to check sale shipment picking and stock transfer picking
 * from list to server, with a local database and a server store held by the shared AppFixture.
 * Each action helper sends one UI event and then pumps the UI loop until idle, so the assertions
 * that follow see settled screens. Any dialog answer has to be queued with AnswerWith before the
 * action that raises the dialog. Helpers build on each other: StartShipment opens the list, opens
 * a shipment and claims it, and StartTransfer does the same for transfer 20001. Results are
 * checked three ways: on screen, in local rows through Local, and in server records through
 * app.Store.Data.
 */
using System.Linq;
using System.Net.Http;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace Altelor.Tests.App
{
	/// <summary>
	/// The "App" collection makes xUnit run these tests one after another with the other classes in
	/// that collection, which matters because they all drive one app host and database.
	/// </summary>
	[Collection("App")]
	public class PickingTests
	{
		readonly AppFixture app;
		public PickingTests(AppFixture app) { this.app = app; }

		/// <summary>
		/// Finds the control by its visible text, unlike Tap, which finds a Button by name and
		/// raises Clicked directly.
		/// </summary>
		void Click(string text) { app.Host.Click(text); app.Host.PumpUntilIdle(10000); }
		void Tap(string name) { app.Host.Find<Button>(name).SendClicked(); app.Host.PumpUntilIdle(10000); }
		void Scan(string code) { app.Host.Scan(code); app.Host.PumpUntilIdle(10000); }
		/// <summary>
		/// The optional list name picks which list view to search when a page shows more than one,
		/// as the transfer line list does.
		/// </summary>
		void Row(string row, string list = null) { app.Host.Row(row, list); app.Host.PumpUntilIdle(10000); }
		/// <summary>
		/// The answer is queued first so the option sheet opened by Filter picks that entry.
		/// </summary>
		void Filter(string filter) { app.Host.AnswerWith(filter); Click("Filter"); }
		/// <summary>
		/// Answers are queued before typing because pressing Enter can raise several dialogs in a
		/// row, and they are used in order; the finalise test passes four of them.
		/// </summary>
		void Manual(string entry, string qty, params string[] answers) { app.Host.AnswerWith(answers); app.Host.Type(entry, qty); app.Host.Enter(entry); app.Host.PumpUntilIdle(10000); }
		/// <summary>
		/// Labels and input views give their text, anything else found gives ToString, and a
		/// missing element gives null through the ?. operator.
		/// </summary>
		string Text(string name) => app.Host.Find<Element>(name) switch { Label l => l.Text, InputView e => e.Text, var x => x?.ToString() };
		/// <summary>
		/// Uses the most recent dialog; Last throws if no dialog has been shown yet.
		/// </summary>
		string Said => app.Host.Dialogs.Last().Message;
		/// <summary>
		/// For each row, takes the first " | " part that contains "# " and keeps what follows it,
		/// so a part "# 10001" yields "10001"; a row with no such part throws.
		/// </summary>
		string[] Numbers() => app.Rows().Select(r => r.Split(" | ").First(p => p.Contains("# ")).Split("# ")[1]).ToArray();

		/// <summary>Types into a field and leaves it, as a person moving to the next field does.</summary>
		void Fill(string name, string text) { app.Host.Type(name, text); app.Host.PumpUntilIdle(10000); }

		/// <summary>Waits until the page (or the view it hosts) of this type is on screen and the App idle.</summary>
		void On(string view)
		{
			// Also matches the type of a ContentPage's content, so a view hosted inside a generic
			// page counts as being on that view.
			bool At() => app.Host.CurrentPage is Page p && (p.GetType().Name == view || (p as ContentPage)?.Content?.GetType().Name == view);
			// At is checked again after the idle wait because pumping may still navigate away. On
			// failure the message lists the screen, the dialogs and the UI errors.
			Assert.True(app.Host.PumpUntil(At, 10000) && app.Host.PumpUntil(null, 10000) && At(), $"Not on {view}\n{app.Host.Describe()}\n{string.Join("\n", app.Host.Dialogs)}\n{string.Join("\n", app.Host.Errors)}");
		}

		/// <summary>Another device claims a shipment or transfer on the server.</summary>
		void ClaimOnServer(string user, string password, string what, int oid) => Assert.True(new HttpClient().PostAsync(app.Server.Url + $"json/reply/AppSet{what}Picker", new StringContent(JsonConvert.SerializeObject(
			new System.Collections.Generic.Dictionary<string, object> { ["RequestHeader"] = new { UserName = user, Password = password }, [what] = new { Oid = oid } }))).Result.IsSuccessStatusCode);

		/// <summary>
		/// Reads the local row by primary key and blocks on .Result.
		/// </summary>
		T Local<T>(int oid) where T : new() => app.Db.FindAsync<T>(oid).Result;
		/// <summary>
		/// A null decimal prints as empty, so an untouched line reads "//", and "12//12" means 12
		/// scanned, no manual entry and 12 picked.
		/// </summary>
		string Picked(int oid) { var l = Local<SaleShipmentLine>(oid); return $"{l.EachQuantityScanned:0}/{l.ManualEachQuantityScanned:0}/{l.EachQuantityPicked:0}"; }
		string TransferPicked(int oid) { var l = Local<StockTransferOutLine>(oid); return $"{l.EachQuantityScanned:0}/{l.ManualEachQuantityScanned:0}/{l.EachQuantityPicked:0}"; }
		/// <summary>
		/// Single throws unless exactly one server shipment has that Oid.
		/// </summary>
		SaleShipment ServerShipment(int oid) => app.Store.Data.SaleShipments.Single(s => s.Oid == oid);
		StockTransferOut ServerTransfer(int oid) => app.Store.Data.StockTransferOuts.Single(s => s.Oid == oid);

		/// <summary>Logs on and opens the shipment list; the system reference named off is turned off on the device.</summary>
		void OpenShipments(string user = "store", string password = "store123", string off = null)
		{
			app.LogOn(user, password);
			// With off left null the WHERE compares Code = NULL, which SQL never treats as true,
			// so no setting changes. The update runs before the menu opens, so the screens that
			// follow use the changed value.
			app.Db.ExecuteAsync("UPDATE SystemReference SET Value = 'False' WHERE Code = ?", off).Wait();
			app.OpenMenu("Sale Shipment Picking");
			On("SaleShipmentPickingListView");
		}

		/// <summary>
		/// List rows show "# " before the number, so this text selects one shipment.
		/// </summary>
		void OpenShipment(string number) { Row("# " + number); On("SaleShipmentPickingDetailView"); }

		/// <summary>Store claims and starts picking a shipment, on its first line.</summary>
		void StartShipment(string number, string off = null)
		{
			OpenShipments(off: off);
			OpenShipment(number);
			// Start Picking claims the shipment for the logged-on user before the first line
			// opens.
			Tap("StartPickingButton");
			On("SaleShipmentPickingLineDetailView");
		}

		/// <summary>Skips the location and enters the full quantity of the line shown.</summary>
		void PickWhole(string qty, params string[] answers) { Tap("SkipLocationScanningButton"); Manual("ManualQtyScannedTextEntry", qty, answers); }

		/// <summary>
		/// Olive sees all three shipments. After store claims 1001 on the server and 1002 is
		/// deleted there, a plain refresh drops 10001 from Unassigned but still shows the deleted
		/// 10002. Only the forced full refresh, confirmed with "Continue", removes it.
		/// </summary>
		[Fact]
		public void FindShipmentsBySearchScanFilterAndRefresh()
		{
			OpenShipments("olive", "olive123");
			Assert.Equal(new[] { "10001", "10002", "10003" }, Numbers());
			Filter("Assigned to me");
			Assert.Equal(new[] { "10003" }, Numbers());
			Assert.Equal("Assigned to me", Text("filterLabel"));
			Filter("Unassigned");
			Assert.Equal(new[] { "10001", "10002" }, Numbers());
			Scan("S|10002");
			Assert.Equal("10002", Text("SearchBar"));
			Assert.Equal(new[] { "10002" }, Numbers());
			Filter("All");
			// Clearing the search bar is needed because the scan left "10002" in it, which would
			// hide the other rows.
			app.Host.Type("SearchBar", "");
			app.Host.PumpUntilIdle();
			ClaimOnServer("store", "store123", "SaleShipment", 1001);
			app.Store.Data.SaleShipments.Single(s => s.Oid == 1002).IsDeleted = true;
			Click("Refresh List");
			Filter("Unassigned");
			Assert.Equal(new[] { "10002" }, Numbers());
			app.Host.AnswerWith("Continue");
			Click("Force Full Refresh");
			Filter("All");
			Assert.Equal(new[] { "10001", "10003" }, Numbers());
		}

		/// <summary>
		/// The claim sets picker 2 and status Picking both on the server and locally. The notes
		/// dialog appears on the way in, and the second line waits in the outstanding list.
		/// </summary>
		[Fact]
		public void StartPickingClaimsShipmentOnServerAndOpensFirstLine()
		{
			StartShipment("10001");
			Assert.Equal("Deliver to rear dock.", app.Host.Dialogs.Single(d => d.Title == "Shipment Notes").Message);
			Assert.Equal((2, PickingStatus.Picking), (ServerShipment(1001).PickerOid.Value, ServerShipment(1001).PickingStatus));
			Assert.Equal((2, PickingStatus.Picking), (Local<SaleShipment>(1001).PickerOid.Value, Local<SaleShipment>(1001).PickingStatus));
			Assert.NotNull(app.Host.Find<Label>("A4 Copy Paper 80gsm Ream"));
			Assert.Equal(new[] { "PEN-BLUE (Blue Ballpoint Pen) | 0 of 10 EA picked from location A02" }, app.Rows("OutstandingSaleShipmentLinesListView"));
		}

		/// <summary>
		/// 10003 is claimed by olive from the start. 1001 is claimed after the list loaded, so the
		/// device still shows it unclaimed until the server refuses. The server keeps olive's
		/// picker 5, the local status stays None, and the app stays on the detail view.
		/// </summary>
		[Fact]
		public void ShipmentClaimedByAnotherUserIsRefusedWithTheirName()
		{
			OpenShipments();
			OpenShipment("10003");
			Tap("StartPickingButton");
			Assert.Equal("Sale shipment '10003' has already been picked by 'olive'", Said);
			app.Host.Back();
			ClaimOnServer("olive", "olive123", "SaleShipment", 1001);
			OpenShipment("10001");
			Tap("StartPickingButton");
			Assert.Equal("Sale shipment '10001' has already been picked by 'olive'", Said);
			On("SaleShipmentPickingDetailView");
			Assert.Equal(5, ServerShipment(1001).PickerOid);
			Assert.Equal(PickingStatus.None, Local<SaleShipment>(1001).PickingStatus);
		}

		[Fact]
		public void CustomerLabelOpensCustomerCard()
		{
			OpenShipments();
			OpenShipment("10002");
			Click("Bright Cafe");
			On("CardDetailView");
			Assert.NotNull(app.Host.Find<Label>("C002"));
		}

		/// <summary>
		/// A product scan before any location is refused, and so is a wrong location. After A01 a
		/// wrong barcode leaves the line untouched. The right barcode picks 12, moves on to the pen
		/// line and resets the location flag to "No".
		/// </summary>
		[Fact]
		public void ScansMustMatchLineLocationAndProduct()
		{
			StartShipment("10001");
			Scan("9300000000028");
			Assert.Equal("You must either scan a location or click the skip button before continuing.", Said);
			Scan("W|A02");
			Assert.Equal("Scanned location 'A02' does not match line location.", Said);
			Scan("W|A01");
			Assert.Equal("Yes", Text("ScannedLocationLabel"));
			Scan("9300000000035");
			Assert.Equal("Barcode '9300000000035' does not match product 'PAPER-A4'.", Said);
			Assert.Equal("//", Picked(1101));
			Scan("9300000000028");
			Assert.Equal("12//12", Picked(1101));
			Assert.NotNull(app.Host.Find<Label>("Blue Ballpoint Pen"));
			Assert.Equal("No", Text("ScannedLocationLabel"));
		}

		/// <summary>
		/// With location validation turned off on the device the skip button is absent, and one
		/// product scan picks the whole line.
		/// </summary>
		[Fact]
		public void WithoutLocationValidationProductScanPicksAtOnce()
		{
			StartShipment("10001", "VALIDATE-SHIPMENT-PICKING-LOCATION");
			Assert.Null(app.Host.Find<Button>("SkipLocationScanningButton"));
			Scan("9300000000028");
			Assert.Equal("12//12", Picked(1101));
		}

		/// <summary>
		/// Manual entry needs a location scan or a skip first, and 13 against the required 12
		/// raises a warning. "Yes" is queued before confirming 10 of 12. The pen line takes three
		/// scans of the required 10 and accepts the variance, and "No" declines ending. The
		/// shipment is Picked locally, but the server line stays null until picking ends.
		/// </summary>
		[Fact]
		public void ManualQuantityAndVarianceKeepShortPicksPerLine()
		{
			StartShipment("10001");
			Manual("ManualQtyScannedTextEntry", "12");
			Assert.Equal("You must either scan a location or click the skip button before continuing.", Said);
			Tap("SkipLocationScanningButton");
			Manual("ManualQtyScannedTextEntry", "13");
			Assert.Equal("Manual quantity entered is larger than the required quantity.", Said);
			app.Host.AnswerWith("Yes");
			app.Host.Type("ManualQtyScannedTextEntry", "10");
			Tap("NextButton");
			Assert.Equal("/10/10", Picked(1101));
			Tap("SkipLocationScanningButton");
			Scan("9300000000035");
			Scan("9300000000035");
			Scan("9300000000035");
			app.Host.AnswerWith("No");
			Tap("AcceptVarianceButton");
			Assert.Equal("All shipment lines have been picked, do you want to end picking?", Said);
			Assert.Equal(("/10/10", "3//3"), (Picked(1101), Picked(1102)));
			Assert.Equal(PickingStatus.Picked, Local<SaleShipment>(1001).PickingStatus);
			Assert.Null(ServerShipment(1001).Lines[0].EachQuantityPicked);
		}

		/// <summary>
		/// The first line of 10002 takes 2. On the kit line, 1 with "Yes" is refused and the line
		/// stays "//". Entering 2, with "No" to the end prompt, records "/2/2".
		/// </summary>
		[Fact]
		public void KitLineRefusesPartialQuantity()
		{
			StartShipment("10002");
			PickWhole("2");
			PickWhole("1", "Yes");
			Assert.Equal("Kit Item cannot ship partially, Quantity 2 required.", Said);
			Assert.Equal("//", Picked(1104));
			PickWhole("2", "No");
			Assert.Equal("/2/2", Picked(1104));
		}

		/// <summary>
		/// Both lines are picked and ending is declined, so the app returns to the list and End
		/// Picking shows on reopening. Repicking the pen line clears only 1102, puts the shipment
		/// back to Picking and shows manual entry again.
		/// </summary>
		[Fact]
		public void RepickClearsOnlyThatLineAndReopensShipment()
		{
			StartShipment("10001");
			PickWhole("12");
			PickWhole("10", "No");
			On("SaleShipmentPickingListView");
			OpenShipment("10001");
			Assert.True(app.Host.Find<Button>("EndPickingButton").IsVisible);
			Row("PEN-BLUE");
			On("SaleShipmentPickingLineDetailView");
			Tap("RepickButton");
			Assert.Equal(("/12/12", "//"), (Picked(1101), Picked(1102)));
			Assert.Equal(PickingStatus.Picking, Local<SaleShipment>(1001).PickingStatus);
			Assert.True(app.Host.Find<Entry>("ManualQtyScannedTextEntry").IsVisible);
		}

		/// <summary>
		/// The four answers are used in order: the short pick of 8 against 10, ending, the option
		/// sheet and the consignment item count. Finalising sends both picked quantities and 3
		/// items and deletes the shipment on the server, so a refresh drops 10001.
		/// </summary>
		[Fact]
		public void FinaliseAfterLastLineSendsOptionQuantitiesAndItems()
		{
			StartShipment("10001", "IFS-ENABLED-SHIPMENTS");
			PickWhole("12");
			PickWhole("8", "Yes", "Yes", "Finalise Shipment Only", "3");
			var sheet = app.Host.Dialogs.Single(d => d.Title == "Options");
			Assert.Equal(new[] { "Finalise Shipment Only", "Leave Shipment Open", "CANCEL" }, sheet.Buttons);
			On("SaleShipmentPickingListView");
			var sent = app.Store.ShipmentEnds[1001];
			Assert.Equal((EndSaleShipmentPickingOption.FinaliseShipmentOnly, 3), (sent.Option, sent.SaleShipment.ConsignmentItems));
			Assert.Equal(new decimal?[] { 12, 8 }, sent.SaleShipment.Lines.OrderBy(l => l.Oid).Select(l => l.EachQuantityPicked));
			Assert.True(ServerShipment(1001).IsDeleted);
			Click("Refresh List");
			Assert.Equal(new[] { "10002", "10003" }, Numbers());
		}

		/// <summary>
		/// For 10002 the option sheet also offers invoicing. Leaving it open sends that option, and
		/// the server clears picker and status without deleting, so the shipment stays listed.
		/// </summary>
		[Fact]
		public void EndPickingOnDetailOffersInvoiceForPaidOrderAndCanLeaveOpen()
		{
			StartShipment("10002", "IFS-ENABLED-SHIPMENTS");
			PickWhole("2");
			PickWhole("2", "No");
			OpenShipment("10002");
			app.Host.AnswerWith("Leave Shipment Open");
			Tap("EndPickingButton");
			Assert.Equal(new[] { "Finalise Shipment and Invoice", "Finalise Shipment Only", "Leave Shipment Open", "CANCEL" }, app.Host.Dialogs.Last(d => d.Title == "Options").Buttons);
			Assert.Equal(EndSaleShipmentPickingOption.LeaveShipmentOpen, app.Store.ShipmentEnds[1002].Option);
			Assert.Equal((false, PickingStatus.None, (int?)null), (ServerShipment(1002).IsDeleted, ServerShipment(1002).PickingStatus, ServerShipment(1002).PickerOid));
			On("SaleShipmentPickingListView");
			Click("Refresh List");
			Assert.Contains("10002", Numbers());
		}

		/// <summary>
		/// The carrier is renamed on the server after picking starts, so the chosen name shows that
		/// quotes are fetched at submit time. A consignment with no measurements raises four
		/// messages and sends nothing. Once the fields are filled, the queued carrier choice and
		/// "Yes" complete the submit.
		/// </summary>
		[Fact]
		public void ConsignmentsGetServerQuotesAndTravelWithChosenCarrier()
		{
			StartShipment("10001");
			app.Store.Data.CarrierRates.Single(c => c.carriername == "FastFreight").carriername = "Fast-Freight";
			PickWhole("12");
			PickWhole("10", "Yes", "Finalise Shipment Only");
			On("ConsignmentHeaderView");
			app.Host.AnswerWith("Carton");
			Tap("AddConsignmentsButton");
			Fill("Item", "2");
			Tap("SubmitButton");
			Assert.Equal(new[] { "Weight", "Width", "Height", "Length" }.Select(f => $"{f} for consignment Carton must be set"), app.Host.Dialogs.TakeLast(4).Select(d => d.Message));
			Assert.Empty(app.Store.ShipmentEnds);
			Fill("Weight", "5");
			Fill("Width", "40");
			Fill("Height", "30");
			Fill("Length", "50");
			Fill("InstructionsEntry", "Leave at dock");
			app.Host.AnswerWith("Fast-Freight-Express $52.25", "Yes");
			Tap("SubmitButton");
			// Chargeable 2 x max(5 kg, 40x30x50/4000 = 15 kg) = 30 kg, cheapest first.
			Assert.Equal(new[] { "RoadCo-Standard $31.35", "Fast-Freight-Express $52.25", "AirLink-Overnight $103.40", "Cancel" }, app.Host.Dialogs.Single(d => d.Title == "Select a Carrier").Buttons);
			On("SaleShipmentPickingListView");
			var sent = app.Store.ShipmentEnds[1001];
			Assert.Equal(EndSaleShipmentPickingOption.FinaliseShipmentOnly, sent.Option);
			var carrier = JsonConvert.DeserializeObject<CarrierDetail>(sent.CarrierJSON);
			Assert.Equal(("Fast-Freight", "Express", "FF-1001", 52.25m, "Leave at dock"), (carrier.Name, carrier.Service, carrier.Account, carrier.Price, carrier.Note));
			var consignment = Assert.Single(JsonConvert.DeserializeObject<ConsignmentDetail[]>(sent.ConsignmentsJSON));
			Assert.Equal(("Carton", 2, 5, 40, 30, 50), (consignment.TypeName, consignment.Item, consignment.Weight, consignment.Width, consignment.Height, consignment.Length));
			Assert.Equal("Leave at dock", ServerShipment(1001).ConsignmentNote);
		}

		void OpenTransfers(string user = "store", string password = "store123")
		{
			app.LogOn(user, password);
			app.OpenMenu("Stock Transfer Picking");
			On("StockTransferOutListView");
		}

		void OpenTransfer(string number) { Row("# " + number); On("StockTransferOutDetailView"); }

		/// <summary>
		/// Always opens transfer 20001 as store, which starts on the PAPER-A4 line.
		/// </summary>
		void StartTransfer()
		{
			OpenTransfers();
			OpenTransfer("20001");
			Tap("StartPickingButton");
			On("StockTransferOutLineDetailView");
		}

		/// <summary>
		/// Transfer lines use txtManualQtyScanned, where shipment lines use
		/// ManualQtyScannedTextEntry.
		/// </summary>
		void PickTransferLine(string qty, params string[] answers) { Tap("SkipLocationScanningButton"); Manual("txtManualQtyScanned", qty, answers); }

		/// <summary>
		/// Once store claims 2001 on the server, a refresh leaves Unassigned empty. Search then
		/// narrows the All list to 20002.
		/// </summary>
		[Fact]
		public void FindTransfersBySearchFilterAndRefresh()
		{
			OpenTransfers("olive", "olive123");
			Assert.Equal(new[] { "20001", "20002" }, Numbers());
			Filter("Assigned to me");
			Assert.Equal(new[] { "20002" }, Numbers());
			Filter("Unassigned");
			Assert.Equal(new[] { "20001" }, Numbers());
			ClaimOnServer("store", "store123", "StockTransferOut", 2001);
			Click("Refresh List");
			Assert.Empty(Numbers());
			Filter("All");
			app.Host.Type("SearchBar", "20002");
			app.Host.PumpUntilIdle();
			Assert.Equal(new[] { "20002" }, Numbers());
		}

		/// <summary>
		/// After the claim, back on the detail view the picker label shows store and the pen line
		/// can be opened from ListStockTransferOutLine.
		/// </summary>
		[Fact]
		public void StartPickingClaimsTransferAndOpensItsLines()
		{
			StartTransfer();
			Assert.Equal((2, PickingStatus.Picking), (ServerTransfer(2001).PickerOid.Value, ServerTransfer(2001).PickingStatus));
			Assert.Equal(PickingStatus.Picking, Local<StockTransferOut>(2001).PickingStatus);
			Assert.NotNull(app.Host.Find<Label>("PAPER-A4"));
			app.Host.Back();
			On("StockTransferOutDetailView");
			Assert.Equal("store", Text("PickerLabel"));
			Row("PEN-BLUE", "ListStockTransferOutLine");
			On("StockTransferOutLineDetailView");
			Assert.NotNull(app.Host.Find<Label>("PEN-BLUE"));
		}

		/// <summary>
		/// This follows the shipment refusal case; the transfer's local status stays None after the
		/// server refuses.
		/// </summary>
		[Fact]
		public void TransferClaimedByAnotherUserIsRefusedWithTheirName()
		{
			OpenTransfers();
			OpenTransfer("20002");
			Tap("StartPickingButton");
			Assert.Equal("Stock transfer '20002' has already been picked by 'olive'", Said);
			app.Host.Back();
			ClaimOnServer("olive", "olive123", "StockTransferOut", 2001);
			OpenTransfer("20001");
			Tap("StartPickingButton");
			Assert.Equal("Stock transfer '20001' has already been picked by 'olive'", Said);
			On("StockTransferOutDetailView");
			Assert.Equal(PickingStatus.None, Local<StockTransferOut>(2001).PickingStatus);
		}

		/// <summary>
		/// On the transfer, B01 and the pen barcode are refused, and so is manual entry before a
		/// location. After A01 two scans and an accepted variance record 2. On the pen line, 25
		/// warns, and 15 with "Yes" then "No" records a short pick and declines ending. Repick
		/// clears only 2102 and reopens picking, and the server transfer is never deleted.
		/// </summary>
		[Fact]
		public void PickTransferLinesByScanVarianceManualAndRepick()
		{
			StartTransfer();
			Scan("W|B01");
			Assert.Equal("Scanned location 'B01' does not match line location.", Said);
			Scan("9300000000035");
			Assert.Equal("Barcode '9300000000035' does not match product 'PAPER-A4'.", Said);
			Manual("txtManualQtyScanned", "5");
			Assert.Equal("You must either scan a location or click the skip button before continuing.", Said);
			Scan("W|A01");
			Scan("9300000000011");
			Scan("9300000000011");
			Tap("AcceptVarianceButton");
			Assert.Equal("2//2", TransferPicked(2101));
			PickTransferLine("25");
			Assert.Equal("Manual quantity is bigger than transfered quantity.", Said);
			Manual("txtManualQtyScanned", "15", "Yes", "No");
			Assert.Equal("All the lines are scanned, do you want to end picking?", Said);
			Assert.Equal(("2//2", "/15/15"), (TransferPicked(2101), TransferPicked(2102)));
			Assert.Equal(PickingStatus.Picked, Local<StockTransferOut>(2001).PickingStatus);
			On("StockTransferOutListView");
			OpenTransfer("20001");
			Row("PEN-BLUE", "ListStockTransferOutLine");
			On("StockTransferOutLineDetailView");
			Tap("btnRepick");
			Assert.Equal(("2//2", "//"), (TransferPicked(2101), TransferPicked(2102)));
			Assert.Equal(PickingStatus.Picking, Local<StockTransferOut>(2001).PickingStatus);
			Assert.False(ServerTransfer(2001).IsDeleted);
		}

		/// <summary>
		/// When fromPrompt is true, "Yes" at the end prompt finishes picking. When it is false,
		/// picking is declined there and finished with End Picking on the detail view. Either way
		/// the server transfer is deleted with 5 and 20 picked, and a refresh leaves only 20002.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void EndTransferPickingReachesServerAndLeavesList(bool fromPrompt)
		{
			StartTransfer();
			PickTransferLine("5");
			PickTransferLine("20", fromPrompt ? "Yes" : "No");
			On("StockTransferOutListView");
			if (!fromPrompt)
			{
				Assert.False(ServerTransfer(2001).IsDeleted);
				OpenTransfer("20001");
				Tap("EndPickingButton");
				On("StockTransferOutListView");
			}
			Assert.True(ServerTransfer(2001).IsDeleted);
			Assert.Equal(new decimal?[] { 5, 20 }, ServerTransfer(2001).Lines.Select(l => l.EachQuantityPicked));
			Click("Refresh List");
			Assert.Equal(new[] { "20002" }, Numbers());
		}
	}
}
