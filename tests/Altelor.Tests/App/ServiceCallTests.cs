/*
 * Drives the service-call screens end to end through the shared fixture. Each test logs on, moves
 * through the screens by tapping rows and buttons, and pumps the host loop until it is idle. It
 * then checks what the screen shows and what sits in the local SQLite tables or in the fixture's
 * server store. OpenList must run before OpenOpen, and OpenPending runs OpenList itself.
 * Server-side edits go to app.Store.Data and are announced with app.Changed before a refresh.
 * Answers to prompts are queued with AnswerWith before the tap that raises them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.App.Enumerations;
using Altelor.App.Models;
using Altelor.App.Views.ServiceCalls;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.Portable.Enumerations;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Altelor.Tests.App
{
	/// <summary>
	/// Tests in the "App" collection share one AppFixture, and xUnit does not run them in parallel
	/// with each other.
	/// </summary>
	[Collection("App")]
	public class ServiceCallTests
	{
		/// <summary>
		/// The fixture owns the host, the local database connection and the in-process server store
		/// that every helper below goes through.
		/// </summary>
		readonly AppFixture app;
		public ServiceCallTests(AppFixture app) { this.app = app; }

		/// <summary>
		/// Blocks on Result so that async SQLite calls on the fixture's connection can be used
		/// inline inside asserts.
		/// </summary>
		T Db<T>(Func<SQLite.SQLiteAsyncConnection, Task<T>> query) => query(app.Db).Result;
		/// <summary>
		/// Reads the whole local table of T. Tests filter it afterwards to see what the screens
		/// actually saved.
		/// </summary>
		List<T> All<T>() where T : new() => Db(c => c.Table<T>().ToListAsync());
		/// <summary>
		/// Walks every descendant of the element in tree order and keeps those of type T. Indexes
		/// such as entries[1] therefore follow the layout order of the view.
		/// </summary>
		static IEnumerable<T> On<T>(Element e) => ((IElementController)e).Descendants().OfType<T>();

		/// <summary>Demo logged on, on the Service Calls list.</summary>
		void OpenList()
		{
			app.LogOn();
			app.OpenMenu("Service Calls");
			app.WaitFor("Service Calls");
		}

		/// <summary>Demo on the edit screen of pending call 50002, its default activities (Travel, Labour) made.</summary>
		List<ServiceCallActivityEditView> OpenPending()
		{
			OpenList();
			// Tapping the row that holds "# 50002" opens its edit screen. The default activities
			// then come back in the order Travel (index 0), Labour (index 1).
			app.Host.Row("# 50002");
			app.WaitFor("Service Call");
			return Activities();
		}

		/// <summary>Taps open call 50003: its read-only screen.</summary>
		void OpenOpen()
		{
			app.Host.Row("# 50003");
			// Waits up to 10000 for the read-only detail view and an idle loop. On timeout the
			// failure message is the host's description of the current screen.
			Assert.True(app.Host.PumpUntil(() => app.Host.CurrentPage is ContentPage { Content: ServiceCallDetailView } && app.Host.Loop.IsIdle, 10000), app.Host.Describe());
		}

		List<ServiceCallActivityEditView> Activities() => On<ServiceCallActivityEditView>(app.Host.CurrentPage).ToList();

		/// <summary>Taps a control and waits until the App is idle.</summary>
		void Tap(Button b) { b.SendClicked(); app.Host.PumpUntilIdle(10000); }

		/// <summary>Types into a field and leaves it, as a person moving to the next field does.</summary>
		void Fill(InputView e, string text) { app.Host.Fill(e, text); app.Host.PumpUntilIdle(10000); }

		void Click(string text) { app.Host.Click(text); app.Host.PumpUntilIdle(10000); }

		/// <summary>
		/// Each activity view has two "Now" buttons. Index 0 stamps the start and index 1 stamps
		/// the end. ElementAt throws if the view holds fewer.
		/// </summary>
		static Button Now(ServiceCallActivityEditView a, int i) => On<Button>(a).Where(b => b.Text == "Now").ElementAt(i);

		[Fact]
		public void FindAndRefreshMyServiceCallsByFilter()
		{
			OpenList();
			var label = app.Host.Find<Label>("filterLabel");
			// With no filter chosen the list shows every open call, both pending and open ones.
			Assert.Equal("All open", label.Text);
			// Rows come back as " | "-joined columns, so only the first column, the call title, is
			// compared.
			Assert.Equal(new[] { "SRVORD # 50002 - Call 1", "SRVORD # 50003 - Call 1" }, app.Rows().Select(r => r.Split(" | ")[0]));
			// Pre-answers the picker that the Filter button raises.
			app.Host.AnswerWith("Pending");
			Click("Filter");
			Assert.Equal("Pending", label.Text);
			Assert.Equal(new[] { "SRVORD # 50002 - Call 1" }, app.Rows().Select(r => r.Split(" | ")[0]));
			app.Host.AnswerWith("Open");
			Click("Filter");
			// The predicate overload asserts that exactly one row matches call 50003.
			Assert.Single(app.Rows(), r => r.StartsWith("SRVORD # 50003"));

			// The office assigns tech's call 50001 to demo: Refresh List brings it in.
			var call = app.Store.Data.ServiceCalls.Single(c => c.Oid == 5001);
			// Oid 1 is the demo user. Reassigning the call and reopening it on the server makes it
			// the demo's, and Changed publishes the edit for the next refresh.
			call.AssignedToOid = 1;
			call.Status = TransactionStatus.Open;
			app.Changed(call);
			Click("Refresh List");
			// The Open filter is still in force, so 50001 and 50003 show while pending 50002 stays
			// hidden.
			Assert.Equal(new[] { "SRVORD # 50001 - Call 1", "SRVORD # 50003 - Call 1" }, app.Rows().Select(r => r.Split(" | ")[0]));
		}

		[Fact]
		public void ReviewOpenCallActivitiesMetersAndPartsAsTheServerHoldsThem()
		{
			OpenList();
			OpenOpen();
			Assert.Equal("SRVORD # 50003 - Call # 1", app.Host.Find<Label>("ServiceOrderTransactionNumberLabel").Text);
			// The server holds the start as 09:00 UTC and the screen shows local time, so the
			// expectation is converted the same way, with the end 90 minutes later.
			var start = new DateTime(2025, 6, 13, 9, 0, 0, DateTimeKind.Utc).ToLocalTime();
			Assert.Equal(new[] { $"Labour {start:HH:mm} - {start.AddMinutes(90):HH:mm} | Adjusted density" }, app.Rows("ServiceOrderActivityListView"));
			Assert.Equal(new[] { "Black | 15230", "Colour | 4410" }, app.Rows("MeterCountListView"));
			// Tapping the Labour row opens that activity's own screen with its parts.
			app.Host.Row("Labour", "ServiceOrderActivityListView");
			app.WaitFor("Service Order Activity");
			Assert.Equal(new[] { "TONER-X1 | 1" }, app.Rows("ServiceOrderActivityPartListView"));

			// The office closes the call: the next refresh removes it with its activities, parts and meter counts.
			var call = app.Store.Data.ServiceCalls.Single(c => c.Oid == 5003);
			// Marking the call deleted on the server is how closing it reaches the device on
			// refresh.
			call.IsDeleted = true;
			app.Changed(call);
			// Goes back to the list through the menu, because Refresh List sits on the list
			// screen.
			app.OpenMenu("Service Calls");
			app.WaitFor("Service Calls");
			Click("Refresh List");
			Assert.Equal(new[] { "SRVORD # 50002 - Call 1" }, app.Rows().Select(r => r.Split(" | ")[0]));
			// The three counts are compared as one tuple. Every part is counted because only this
			// call had parts.
			Assert.Equal((0, 0, 0), (All<ServiceCallActivity>().Count(a => a.ServiceCallOid == 5003), All<ServiceCallActivityPart>().Count, All<ServiceCallMeterCount>().Count(m => m.ServiceCall == 5003)));
		}

		[Fact]
		public void OpenCallWithoutServerRowsProposesMetersAndParts()
		{
			OpenList();
			// Clears the server-supplied parts and meter counts locally so that the screens have
			// to propose their own.
			Db(c => c.ExecuteAsync("DELETE FROM ServiceCallActivityPart"));
			Db(c => c.ExecuteAsync("DELETE FROM ServiceCallMeterCount"));
			// A bare labour activity (TypeOid 1) with no parts. InsertOrReplace lets it overwrite
			// an existing row with the same Oid.
			Db(c => c.InsertOrReplaceAsync(new ServiceCallActivity { Oid = 5201, ServiceCallOid = 5003, TypeOid = 1, Date = DateTime.Today }));
			OpenOpen();
			Assert.Equal(new[] { "Black | 0", "Colour | 0" }, app.Rows("MeterCountListView"));
			// Opening the call stored one zero-count row per machine meter, 4101 and 4102.
			Assert.Equal(new[] { 4101, 4102 }, All<ServiceCallMeterCount>().Where(m => m.ServiceCall == 5003).Select(m => m.MeterOid));

			// The activity proposes the parts of the call's machine product, kept against the activity.
			app.Host.Row("Labour", "ServiceOrderActivityListView");
			app.WaitFor("Service Order Activity");
			Assert.Equal(new[] { "TONER-X1 | 0", "DRUM-X1 | 0" }, app.Rows("ServiceOrderActivityPartListView"));
			// The proposed parts are products 506 and 507, saved under activity 5201.
			Assert.Equal(new[] { 506, 507 }, All<ServiceCallActivityPart>().Where(p => p.ServiceCallActivity == 5201).Select(p => p.ProductOid));
		}

		[Fact]
		public void ContactServiceCustomerFromEitherCallScreen()
		{
			OpenList();
			// Cleared so that only the requests raised by this test are compared.
			DeviceRequests.Log.Clear();
			OpenOpen();
			// Tapping the address label on the read-only screen raises a map request.
			Click("12 George St\nSydney");
			app.Host.Back();
			app.Host.Row("# 50002");
			app.WaitFor("Service Call");
			Click("02 9000 1002");
			Click("carla@brightcafe.example");
			Click("3 King St\nNewtown");
			// A map request carries the customer name, the address lines, empty fields, the
			// country and the Driving mode. Phone and email taps become tel: and mailto: requests,
			// in tap order.
			Assert.Equal(new[] { "map:Acme Office Supplies|12 George St|Sydney|||Australia|Driving", "tel:02 9000 1002", "mailto:carla@brightcafe.example", "map:Bright Cafe|3 King St|Newtown|||Australia|Driving" }, DeviceRequests.Log);
		}

		[Fact]
		public void RecordActivitiesTimesPositionNotesAndDelete()
		{
			var acts = OpenPending();
			// Opening the pending call created Travel (type 2) then Labour (type 1).
			Assert.Equal(new[] { 2, 1 }, All<ServiceCallActivity>().Where(a => a.ServiceCallOid == 5002).Select(a => a.TypeOid));
			// Answers the activity-type prompt of Add Activity.
			app.Host.AnswerWith("Time on site");
			Click("Add Activity");
			acts = Activities();
			Assert.Equal(3, acts.Count);
			var labour = acts[1];
			int oid = labour.ViewModel.ServiceCallActivity.Oid;

			// Start while offline stays queued; it reaches the server when the network returns, End goes at once.
			Connectivity.SetNetworkAccess(NetworkAccess.None);
			Geolocation.Position = new Xamarin.Essentials.Location(-33.87, 151.21);
			Tap(Now(labour, 0));
			Assert.Empty(app.Store.Activities);
			Connectivity.SetNetworkAccess(NetworkAccess.Internet);
			// Once the network is back, pumping lets the queue replay the start.
			app.Host.PumpUntilIdle(10000);
			var sent = Assert.Single(app.Store.Activities);
			// EndTime at MinValue shows that only the start has been sent so far.
			Assert.Equal((oid, -33.87, 151.21, DateTime.MinValue), (sent.Oid, sent.StartLatitude, sent.StartLongitude, sent.EndTime));
			Assert.InRange(DateTime.UtcNow - sent.StartTime, TimeSpan.Zero, TimeSpan.FromMinutes(1));
			Geolocation.Position = new Xamarin.Essentials.Location(-33.90, 151.18);
			Tap(Now(labour, 1));
			// Resets the position so that later tests do not get a fixed location.
			Geolocation.Position = null;
			sent = Assert.Single(app.Store.Activities);
			Assert.Equal((-33.90, 151.18), (sent.EndLatitude, sent.EndLongitude));
			Assert.InRange(DateTime.UtcNow - sent.EndTime, TimeSpan.Zero, TimeSpan.FromMinutes(1));

			// Typed times, comment and repaired description are saved locally when left.
			Fill(labour.FindByName<Entry>("StartTimeEntry"), "0930");
			Assert.Equal("09:30", labour.FindByName<Entry>("StartTimeEntry").Text);
			// The comment field is the only Entry in the activity view with a text keyboard.
			Fill(On<Entry>(labour).Single(e => e.Keyboard == Keyboard.Text), "Customer present");
			Fill(labour.FindByName<Editor>("RepairedDescriptionEditor"), "Cleaned rollers");
			var saved = All<ServiceCallActivity>().Single(a => a.Oid == oid);
			Assert.Equal((DateTime.Today.AddHours(9.5), "Customer present", "Cleaned rollers"), (saved.StartTime.ToLocalTime(), saved.Comment, saved.RepairedDescription));

			// A standard note replaces the repaired description.
			Tap(On<Button>(labour).Single(b => b.Text.Trim() == "Standard Notes"));
			app.WaitFor("Select Standard Note");
			// Picking a note returns to the call and overwrites the repaired description, both on
			// screen and in the table.
			app.Host.Row("Replaced toner");
			app.WaitFor("Service Call");
			Assert.Equal("Replaced toner cartridge and ran test print.", All<ServiceCallActivity>().Single(a => a.Oid == oid).RepairedDescription);
			Assert.Equal("Replaced toner cartridge and ran test print.", labour.FindByName<Editor>("RepairedDescriptionEditor").Text);

			// Delete asks first.
			app.Host.AnswerWith("Yes");
			// Deletes the added third activity after the confirm. The two default activities
			// remain.
			Tap(acts[2].FindByName<Button>("DeleteServiceOrderActivityButton"));
			Assert.Equal(2, Activities().Count);
			Assert.Equal(new[] { 2, 1 }, All<ServiceCallActivity>().Where(a => a.ServiceCallOid == 5002).Select(a => a.TypeOid));
		}

		[Fact]
		public void RecordPartsOnActivityByHandAndScan()
		{
			var labour = OpenPending()[1];
			int activity = labour.ViewModel.ServiceCallActivity.Oid;
			Tap(labour.FindByName<Button>("AddServiceOrderActivityPartButton"));
			// Adding a part creates exactly one part row view inside the activity.
			var row = Assert.Single(On<ServiceCallActivityPartDetailView>(labour));
			Tap(row.FindByName<Button>("PickProductButton"));
			app.WaitFor("Select Product");
			// The search text narrows the product list before PAPER-A4 is tapped.
			app.Host.Type("SearchBar", "A4");
			app.Host.PumpUntilIdle(10000);
			app.Host.Row("PAPER-A4");
			app.WaitFor("Service Call");
			Assert.Equal("PAPER-A4", row.FindByName<Label>("ProductLabel").Text);
			// Entries in layout order: 0 manual code, 1 used quantity, 2 back-order, 3 serial
			// number, 4 notes.
			var entries = On<Entry>(row).ToList();
			Fill(entries[1], "3");
			Fill(entries[2], "2");
			Fill(entries[3], "SN-77");
			Fill(entries[4], "Spare left on site");
			var part = Assert.Single(All<ServiceCallActivityPart>(), p => p.ServiceCallActivity == activity);
			// Product 501 is the picked PAPER-A4. Quantities are saved as decimals.
			Assert.Equal((activity, 501, 3m, 2m, "SN-77", "Spare left on site"), (part.ServiceCallActivity, part.ProductOid, part.UnitQuantityUsed, part.BackOrderQuantity, part.SerialNumber, part.Notes));
			// A cleared back-order quantity is stored as none.
			Fill(entries[2], "");
			// Emptying the back-order field stores 0 rather than keeping the old 2.
			Assert.Equal(0m, Assert.Single(All<ServiceCallActivityPart>(), p => p.ServiceCallActivity == activity).BackOrderQuantity);

			// A part without a product keeps its manual code; deleting asks first.
			Tap(labour.FindByName<Button>("AddServiceOrderActivityPartButton"));
			var manual = On<ServiceCallActivityPartDetailView>(labour).Last();
			Fill(On<Entry>(manual).First(), "OLD-123");
			// The manual code lands in Barcode on the newest part row.
			Assert.Equal("OLD-123", All<ServiceCallActivityPart>().Last().Barcode);
			app.Host.AnswerWith("Yes");
			Tap(manual.FindByName<Button>("DeleteServiceOrderActivityPartButton"));
			Assert.Single(On<ServiceCallActivityPartDetailView>(labour));
			Assert.Single(All<ServiceCallActivityPart>(), p => p.ServiceCallActivity == activity);

			// Scans go to the latest labour activity; the same product again adds to its quantity.
			app.Host.AnswerWith("Time on site");
			Click("Add Activity");
			var latest = Activities().Last();
			// The scanner page returns this fixed code. It is cleared afterwards so that later
			// scans go through host.Scan.
			ZXing.Net.Mobile.Forms.ZXingScannerPage.ScanProvider = () => "9300000000066";
			Click("Scan");
			app.WaitFor("Service Call");
			ZXing.Net.Mobile.Forms.ZXingScannerPage.ScanProvider = null;
			app.Host.Scan("9300000000066");
			app.Host.PumpUntilIdle(10000);
			var toner = Assert.Single(All<ServiceCallActivityPart>(), p => p.ServiceCallActivity == latest.ViewModel.ServiceCallActivity.Oid);
			// The same code scanned twice gives one part for product 506 with quantity 2, not two
			// rows.
			Assert.Equal((506, 2m), (toner.ProductOid, toner.UnitQuantityUsed));
			Assert.Equal("2", Assert.Single(On<ServiceCallActivityPartDetailView>(latest)).FindByName<Entry>("UsedQuantityEntry").Text);
		}

		[Fact]
		public void CaptureMeterReadingsAgainstMachineMeter()
		{
			OpenPending();
			var entry = app.Host.Find<Entry>("NewCountEntry");
			// A valid count is saved for the call's meter 4103.
			Fill(entry, "12345");
			// An invalid entry raises a dialog and leaves the saved count at 12345.
			Fill(entry, "12a");
			Assert.Equal("New count entered is not a valid number.", app.Host.Dialogs.Last().Message);
			var count = Assert.Single(All<ServiceCallMeterCount>(), m => m.ServiceCall == 5002);
			Assert.Equal((5002, 4103, 12345m), (count.ServiceCall, count.MeterOid, count.NewCount));
		}

		[Fact]
		public void OpenAttachmentFromServerBytes()
		{
			OpenPending();
			DeviceRequests.Log.Clear();
			Click("Attachments");
			app.WaitFor("Attachments");
			// The attachment bytes held on the server for Oid 5102.
			var sheet = app.Store.Data.Attachments.Single(a => a.Oid == 5102);
			Assert.Equal(new[] { "service-sheet.pdf" }, app.Rows().Select(r => r.Split(" | ")[0]));
			app.Host.Row("service-sheet.pdf");
			app.Host.PumpUntilIdle(10000);
			var opened = Assert.Single(DeviceRequests.Log);
			Assert.Equal("service-sheet.pdf", Path.GetFileName(opened));
			// The log records the path of the opened file. Its contents must equal the server
			// bytes exactly.
			Assert.Equal(sheet.Data, File.ReadAllBytes(opened));
		}

		/// <summary>Signs on the Signature page and accepts it, back on the call.</summary>
		void Sign()
		{
			Click("Sign Now");
			app.WaitFor("Signature");
			// Three points make a single stroke on the signature pad.
			app.Host.Sign(new Point(10, 10), new Point(60, 30), new Point(90, 12));
			Click("Accept Signature");
			app.WaitFor("Service Call");
		}

		/// <summary>
		/// Rereads call 5002 from the local table on each call, so every assert sees the latest
		/// save.
		/// </summary>
		ServiceCall Call() => Db(c => c.FindAsync<ServiceCall>(5002));

		[Fact]
		public void CaptureSignatureAndSignedBy()
		{
			OpenPending();
			Sign();
			// The saved signature must begin with these four fixed bytes.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, Call().Signature.Take(4));
			Assert.NotNull(app.Host.Find<Image>("SignatureImage").Source);
			Fill(app.Host.Find<Entry>("SignedByEntry"), "Carla Diaz");
			Assert.Equal("Carla Diaz", Call().SignedBy);
		}

		[Fact]
		public void FinaliseOnlyWithWhatIsRequiredAndOnce()
		{
			var acts = OpenPending();
			// Finalise returns the message of the latest dialog, that is, the first rule still
			// unmet.
			string Finalise() { Click("Finalise Call"); return app.Host.Dialogs.Last().Message; }
			// Null skips a field, so the start and end times can be set one at a time.
			void Times(ServiceCallActivityEditView a, string start, string end)
			{
				if (start != null) Fill(a.FindByName<Entry>("StartTimeEntry"), start);
				if (end != null) Fill(a.FindByName<Entry>("EndTimeEntry"), end);
			}
			// Checks run in a fixed order: signature, signed-by, Travel start, Travel end, end not
			// before start, a labour activity, then meter counts.
			Assert.Equal("Signature is required", Finalise());
			Sign();
			Assert.Equal("Signed By is required", Finalise());
			Fill(app.Host.Find<Entry>("SignedByEntry"), "Carla Diaz");
			Assert.Equal("Start time for activity Travel must be set", Finalise());
			Times(acts[0], "1000", null);
			Assert.Equal("End time for activity Travel must be set", Finalise());
			Times(acts[0], null, "0930");
			Assert.Equal("End time (09:30) for activity Travel must not be before the start time (10:00)", Finalise());
			// An end equal to the start is accepted, and later posts as 10:00 to 10:00.
			Times(acts[0], null, "1000");
			app.Host.AnswerWith("Yes");
			// Deleting the default Labour leaves only Travel, which triggers the labour rule.
			Tap(acts[1].FindByName<Button>("DeleteServiceOrderActivityButton"));
			Assert.Equal("At least one labour activity is required?", Finalise());
			app.Host.AnswerWith("Time on site");
			Click("Add Activity");
			var labour = Activities().Last();
			Times(labour, "1015", "1130");
			// The scan adds one unit of product 506 to the newest labour activity.
			app.Host.Scan("9300000000066");
			app.Host.PumpUntilIdle(10000);
			Assert.Equal("You must capture a count for each meter.", Finalise());
			Fill(app.Host.Find<Entry>("NewCountEntry"), "12345");
			// Declining the final confirm leaves the call Pending and queues nothing.
			app.Host.AnswerWith("No");
			Finalise();
			Assert.Equal(TransactionStatus.Pending, Call().Status);
			Assert.Empty(All<TransactionQueue>());

			// Accepting posts the call and returns to the list, which no longer holds 50002.
			app.Host.AnswerWith("Yes");
			Click("Finalise Call");
			app.WaitFor("Service Calls");
			Assert.DoesNotContain(app.Rows(), r => r.Contains("50002"));
			var sent = app.Store.Data.ServiceCalls.Single(c => c.Oid == 5002);
			Assert.Equal((TransactionStatus.Posted, "Carla Diaz"), (sent.Status, sent.SignedBy));
			Assert.Equal(Call().Signature, sent.Signature);
			Assert.Equal(new[] { (2, "10:00", "10:00"), (1, "10:15", "11:30") }, sent.Activities.Select(a => (a.TypeOid, $"{a.StartTime.ToLocalTime():HH:mm}", $"{a.EndTime.ToLocalTime():HH:mm}")));
			var part = Assert.Single(sent.Activities[1].Parts);
			Assert.Equal((labour.ViewModel.ServiceCallActivity.Oid, 506, 1m), (part.ServiceCallActivity, part.ProductOid, part.UnitQuantityUsed));
			Assert.Equal(new[] { (4103, 12345m) }, sent.MeterCounts.Select(m => (m.MeterOid, m.NewCount)));
			var toner = app.Store.Data.Products.Single(p => p.Oid == 506).ProductSites.Single(s => s.SiteOid == 1);
			// The server stock for product 506 at site 1 reflects the single unit used.
			Assert.Equal(24, toner.QuantityOnHand);

			// The reply lost, the queue sends the call again: the server takes it once.
			Db(c => c.ExecuteAsync("UPDATE TransactionQueue SET Status = ?", PostStatus.Open));
			var resend = TransactionQueueHelper.ExecuteQueueAsync();
			// Pumps the host loop because the queue needs it to finish.
			app.Host.PumpUntil(() => resend.IsCompleted, 10000);
			Assert.Equal(PostStatus.Posted, Assert.Single(All<TransactionQueue>()).Status);
			// Stock and activity counts are unchanged, so the resent call was not applied twice.
			Assert.Equal(24, toner.QuantityOnHand);
			Assert.Equal(2, app.Store.Activities.Count(a => a.ServiceCallOid == 5002));
		}
	}
}
