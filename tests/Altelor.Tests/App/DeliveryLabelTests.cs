/*
 * Checks the driver's delivery runs and the store person's product label batches, end to end
 * between the App and the server. Each test logs on fresh through AppFixture, drives the pages,
 * and then compares the App's local database (Local, All) with what reached the server store
 * (Sent, Store). Device conditions come from the stub hooks: Geolocation.Position,
 * MediaPicker.PhotoFile, Connectivity.SetNetworkAccess and DeviceRequests.Log. Server outages come
 * from StopServer and StartServer. These hooks are static and shared, so a test puts back any it
 * changes before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Altelor.App.Enumerations;
using Altelor.App.Models;
using Altelor.App.Views.Deliveries;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Altelor.Tests.App
{
	[Collection("App")]
	public class DeliveryLabelTests
	{
		readonly AppFixture app;
		public DeliveryLabelTests(AppFixture app) { this.app = app; }

		/// <summary>
		/// Reads the whole local table, blocking on the async query.
		/// </summary>
		List<T> All<T>() where T : new() => app.Db.Table<T>().ToListAsync().Result;
		DeliveryLine Local(int oid) => app.Db.FindAsync<DeliveryLine>(oid).Result;
		/// <summary>
		/// Finds the line on the server's deliveries; Single throws when the line is absent or
		/// appears twice.
		/// </summary>
		DeliveryLine Sent(int oid) => app.Store.Data.Deliveries.SelectMany(d => d.Lines).Single(l => l.Oid == oid);
		void Click(string text) { app.Host.Click(text); app.Host.PumpUntilIdle(10000); }
		/// <summary>
		/// Finds the button by its name and raises Clicked directly, while Click finds the element
		/// by its text.
		/// </summary>
		void Tap(string button) { app.Host.Find<Button>(button).SendClicked(); app.Host.PumpUntilIdle(10000); }

		/// <summary>Driver logged on, on the Deliveries list.</summary>
		void OpenDeliveries()
		{
			app.LogOn("driver", "driver123");
			app.OpenMenu("Deliveries");
			app.WaitFor("Deliveries");
		}

		/// <summary>Driver's run 70001 started, on its first drop.</summary>
		void StartRun()
		{
			OpenDeliveries();
			app.Host.Row("# 70001");
			app.WaitFor("Delivery");
			app.Host.AnswerWith("Yes");
			Tap("StartDeliveryButton");
			app.WaitFor(nameof(DeliveryLineDetailView));
		}

		/// <summary>The entry in a row of the drop's grid (7 Accepted By, 8 Notes).</summary>
		Entry Field(int row) => ((IElementController)app.Host.CurrentPage).Descendants().OfType<Entry>().Single(e => Grid.GetRow(e) == row && e.Parent == app.Host.Find<Grid>("DeliveryLineDataGrid"));

		/// <summary>
		/// Fill enters text as a user would, so the entry's own handling runs, unlike setting Text
		/// directly as Complete does.
		/// </summary>
		void Fill(Entry e, string text) { app.Host.Fill(e, text); app.Host.PumpUntilIdle(10000); }

		void Sign()
		{
			Click("Sign Now");
			app.WaitFor("Signature");
			// Draws one stroke between two points, enough for the pad to yield a signature image.
			app.Host.Sign(new Point(2, 2), new Point(30, 12));
			Click("Accept Signature");
			app.WaitFor(nameof(DeliveryLineDetailView));
		}

		void Complete(string acceptedBy)
		{
			Sign();
			// Accepted By is typed after signing; Complete Delivery refuses a drop without either.
			Field(7).Text = acceptedBy;
			Click("Complete Delivery");
		}

		[Fact]
		public void SeeAndRefreshOnlyMyDeliveryRuns()
		{
			OpenDeliveries();
			Assert.Equal(new[] { "SALDLY # 70001" }, app.Rows().Select(r => r.Split(" | ")[0]));

			// The office gives demo's run to the driver and takes the driver's own away: Refresh List shows the change.
			var runs = app.Store.Data.Deliveries;
			(runs[0].AssignedTo, runs[1].AssignedTo) = (1, 4);
			// Both runs must be stamped or the incremental download would miss the change. The
			// local table afterwards holds only run 7002, so the lost run is deleted on the
			// device, not just hidden.
			app.Changed(runs[0]);
			app.Changed(runs[1]);
			Click("Refresh List");
			Assert.Equal(new[] { "SALDLY # 70002" }, app.Rows().Select(r => r.Split(" | ")[0]));
			Assert.Equal(new[] { 7002 }, All<Delivery>().Select(d => d.Oid));
		}

		[Fact]
		public void StartRunOpensFirstDrop()
		{
			OpenDeliveries();
			app.Host.Row("# 70001");
			app.WaitFor("Delivery");
			Assert.Contains("12 George St Sydney", app.Rows()[0]);
			app.Host.AnswerWith("Yes");
			Tap("StartDeliveryButton");
			app.WaitFor(nameof(DeliveryLineDetailView));
			// Starting the run marks it InProgress in the local database; the run list opened the
			// first drop, leaving Bright Cafe outstanding.
			Assert.Equal("InProgress", app.Db.FindAsync<Delivery>(7001).Result.Status);
			Assert.NotNull(app.Host.Find<Label>("Acme Office Supplies"));
			Assert.Equal(new[] { "Bright Cafe (Carla Diaz)" }, app.Rows("OutstandingDeliveryLinesListView").Select(r => r.Split(" | ")[0]));
		}

		[Fact]
		public void NavigateToOrPhoneDrop()
		{
			StartRun();
			DeviceRequests.Log.Clear();
			Click(app.Host.Find<Label>("AddressLabel").Text);
			Click("02 9000 1001");
			// The map request is named after the drop's contact, not the company.
			Assert.Equal(new[] { "map:Alice Wong|12 George St|Sydney|NSW|2000|Australia|Driving", "tel:02 9000 1001" }, DeviceRequests.Log);
		}

		[Fact]
		public void RecordDeliveryTimeWithPositionReachesServer()
		{
			StartRun();
			// The position is set before Now so that the time stamp and coordinates are taken
			// together.
			Geolocation.Position = new Xamarin.Essentials.Location(-33.86, 151.2);
			Click("Now");
			var line = Local(7101);
			Assert.Equal((-33.86, 151.2), (line.Latitude, line.Longitude));
			Assert.InRange(DateTime.Now - line.DeliveryLineDate, TimeSpan.Zero, TimeSpan.FromMinutes(1));
			var entry = app.Host.Find<Entry>("DeliveryLineDateEntry");
			Assert.Equal(line.DeliveryLineDate.ToString("HH:mm"), entry.Text);

			// A typed time is today at that time; a wrong one is refused.
			Fill(entry, "1430");
			Assert.Equal("14:30", entry.Text);
			Fill(entry, "2599");
			Assert.Equal("Start Time has incorrect format ", app.Host.Dialogs.Last().Message);
			Assert.Equal(DateTime.Today.AddHours(14.5), Local(7101).DeliveryLineDate);
			// A new position at completion does not replace the one taken at Now: the server still
			// receives -33.86, 151.2.
			Geolocation.Position = new Xamarin.Essentials.Location(-34.0, 150.0);
			Complete("Alice Wong");
			// Position is a static hook, so it is cleared for later tests.
			Geolocation.Position = null;
			var sent = Sent(7101);
			Assert.Equal((DateTime.Today.AddHours(14.5), -33.86, 151.2), (sent.DeliveryLineDate, sent.Latitude, sent.Longitude));
		}

		[Fact]
		public void CaptureSignatureOrPhotoAcceptedByAndNotes()
		{
			StartRun();
			Sign();
			// The first four bytes are the PNG file signature, so the signature is stored as a PNG
			// image.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, Local(7101).Signature.Take(4));

			// A photo takes the signature's place.
			var photo = Path.Combine(app.Host.DataFolder, "drop.jpg");
			File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 1, 2, 3 });
			// The photo's bytes replace the signature. The hook is reset right after so later
			// tests see a cancelled camera.
			MediaPicker.PhotoFile = photo;
			Click("Photo");
			MediaPicker.PhotoFile = null;
			Assert.Equal(File.ReadAllBytes(photo), Local(7101).Signature);
			Field(7).Text = "Alice Wong";
			Field(8).Text = "Left at reception";
			Click("Complete Delivery");
			var sent = Sent(7101);
			Assert.Equal(File.ReadAllBytes(photo), sent.Signature);
			Assert.Equal(("Alice Wong", "Left at reception", true), (sent.AcceptedBy, sent.Notes, sent.IsDelivered));
		}

		[Fact]
		public void CompleteDropsQueuedUntilServerReachableThenPostRun()
		{
			StartRun();
			// Cleared so that only this test's validation messages are compared.
			app.Host.Dialogs.Clear();
			Click("Complete Delivery");
			Sign();
			Click("Complete Delivery");
			Assert.Equal(new[] { "Signature is required", "Accepted By is required" }, app.Host.Dialogs.Select(d => d.Message));
			// A refused completion queues nothing.
			Assert.Empty(All<TransactionQueue>());

			// Offline the completed drop waits in the queue; the network's return sends it. The run is not posted yet.
			Connectivity.SetNetworkAccess(NetworkAccess.None);
			Field(7).Text = "Alice Wong";
			Click("Complete Delivery");
			Assert.NotNull(app.Host.Find<Label>("Bright Cafe"));
			Assert.False(Sent(7101).IsDelivered);
			Assert.Equal(new[] { (TransactionQueueItemType.SaveDeliveryLine, 7101, PostStatus.Open) }, All<TransactionQueue>().Select(q => (q.Type, q.Target, q.Status)));
			// The state differs, so ConnectivityChanged is raised. Pumping then lets the App send
			// the queued drop, which leaves the run InProgress on the server.
			Connectivity.SetNetworkAccess(NetworkAccess.Internet);
			app.Host.PumpUntilIdle(10000);
			Assert.True(Sent(7101).IsDelivered);
			Assert.Equal("InProgress", app.Store.Data.Deliveries[0].Status);

			// The last drop posts the run; with the server down both wait until a refresh finds it back.
			app.StopServer();
			Geolocation.Position = new Xamarin.Essentials.Location(-33.89, 151.18);
			Complete("Carla Diaz");
			app.WaitFor("Deliveries");
			Assert.Empty(app.Rows());
			Assert.Equal("Posted", app.Db.FindAsync<Delivery>(7001).Result.Status);
			// Both the last drop's save and the run's post wait, in that order. Locally the run is
			// already Posted and gone from the list.
			Assert.Equal(new[] { TransactionQueueItemType.SaveDeliveryLine, TransactionQueueItemType.PostDelivery }, All<TransactionQueue>().Where(q => q.Status == PostStatus.Open).Select(q => q.Type));
			Geolocation.Position = null;
			app.StartServer();
			// Once the server is back, Refresh List sends both. Afterwards every queue entry,
			// including the one sent earlier, is Posted.
			Click("Refresh List");
			Assert.Equal("Posted", app.Store.Data.Deliveries[0].Status);
			var sent = Sent(7102);
			Assert.Equal((true, "Carla Diaz", -33.89, 151.18), (sent.IsDelivered, sent.AcceptedBy, sent.Latitude, sent.Longitude));
			Assert.InRange(DateTime.Now - sent.DeliveryLineDate, TimeSpan.Zero, TimeSpan.FromMinutes(1));
			Assert.All(All<TransactionQueue>(), q => Assert.Equal(PostStatus.Posted, q.Status));
		}

		/// <summary>Store person logged on, on the Product Labels list.</summary>
		void OpenLabels()
		{
			app.LogOn("store", "store123");
			app.OpenMenu("Product Labels");
			app.WaitFor("Product Labels");
		}

		/// <summary>A new batch open (store person logged on).</summary>
		void NewBatch()
		{
			Click("New");
			app.WaitFor("Product Label");
		}

		void Scan(string barcode) { app.Host.Scan(barcode); app.Host.PumpUntilIdle(10000); }

		[Fact]
		public void NewBatchNeedsCurrentSite()
		{
			OpenLabels();
			NewBatch();
			// New makes exactly one batch, dated now; leaving and reopening it from the list adds
			// no other.
			var label = Assert.Single(All<ProductLabel>());
			Assert.InRange(DateTime.Now - label.Date, TimeSpan.Zero, TimeSpan.FromMinutes(1));
			app.Host.Back();
			app.WaitFor("Product Labels");
			app.Host.Row("0");
			app.WaitFor("Product Label");
			app.Host.Back();
			app.WaitFor("Product Labels");

			// Without the user's site on the device, New makes nothing.
			app.Db.ExecuteAsync("DELETE FROM Site").Wait();
			Click("New");
			app.WaitFor("Product Labels");
			Assert.Single(All<ProductLabel>());
		}

		[Fact]
		public void AddLabelLinesByLookupAndScanAndRemove()
		{
			// Picks a product through the Select Product page and returns to the batch.
			void Pick(string id)
			{
				Tap("ProductButton");
				app.WaitFor("Select Product");
				app.Host.Type("SearchBar", id);
				app.Host.PumpUntilIdle(10000);
				app.Host.Row(id);
				app.WaitFor("Product Label");
			}
			OpenLabels();
			NewBatch();
			Pick("PEN-BLUE");
			app.Host.Type("QuantityEntry", "5");
			Tap("AddItemButton");

			// Scans of a box barcode add up its unit quantity.
			Scan("9300000000028");
			// Two scans of the box barcode give 24, so each scan adds 12 to the quantity.
			Scan("9300000000028");
			Assert.Equal(("PAPER-A4", "24"), (app.Host.Find<Button>("ProductButton").Text, app.Host.Find<Entry>("QuantityEntry").Text));
			Tap("AddItemButton");
			int batch = All<ProductLabel>().Single().Oid;
			// A picked product has no barcode and -1 as its alternate ID. A scanned one keeps the
			// barcode and its alternate ID row, here 902.
			Assert.Equal(new[] { (batch, 502, "PEN-BLUE", (string)null, -1, 5m), (batch, 501, "PAPER-A4", "9300000000028", 902, 24m) },
				All<ProductLabelLine>().Select(l => (l.ProductLabel, l.Product, l.ProductID, l.Barcode, l.AlternateProductID, l.Quantity)));
			Assert.Equal(new[] { "PEN-BLUE | 5 labels", "PAPER-A4 | 24 labels of 9300000000028" }, app.Rows("ProductLabelLinesListView"));

			// Removing a line gives its product, barcode label and quantity back to the fields.
			app.Host.Row("PEN-BLUE");
			// Removing gives the line's product and quantity back to the fields and clears the
			// barcode label.
			Tap("RemoveItemButton");
			Assert.Equal(new[] { 501 }, All<ProductLabelLine>().Select(l => l.Product));
			Assert.Equal(new[] { "PAPER-A4 | 24 labels of 9300000000028" }, app.Rows("ProductLabelLinesListView"));
			Assert.Equal(("PEN-BLUE", "5"), (app.Host.Find<Button>("ProductButton").Text, app.Host.Find<Entry>("QuantityEntry").Text));
			Assert.Null(app.Host.Find<Label>("BarcodeEntry").Text);

			// A product picked after a scan does not take the scanned barcode.
			Pick("STAPLER");
			Tap("AddItemButton");
			// The stapler, product 503, was picked after a scan, so it takes no barcode and -1 as
			// its alternate ID.
			Assert.Equal(((string)null, -1), All<ProductLabelLine>().Where(l => l.Product == 503).Select(l => (l.Barcode, l.AlternateProductID)).Single());
		}

		[Fact]
		public void SubmitBatchReachesServerAndIsPosted()
		{
			OpenLabels();
			NewBatch();
			app.Host.AnswerWith("Yes");
			Click("Submit");
			// Even after a Yes to the confirmation, a batch with no lines is refused.
			Assert.Equal("Lines are required for this product label", app.Host.Dialogs.Last().Message);
			Scan("9300000000011");
			Tap("AddItemButton");
			// With the server down the batch stays open and unposted, and the error is shown.
			app.StopServer();
			app.Host.AnswerWith("Yes");
			Click("Submit");
			// The failure is shown as an "Unable to Connect" dialog rather than recorded in
			// Host.Errors, and the batch stays unposted.
			Assert.Equal(("Unable to Connect", 0), (app.Host.Dialogs.Last().Title, app.Host.Errors.Count));
			Assert.False(Assert.Single(All<ProductLabel>()).Posted);
			app.StartServer();
			app.Host.AnswerWith("Yes");
			Click("Submit");
			app.WaitFor("Product Labels");
			var sent = Assert.Single(app.Store.ProductLabels);
			Assert.Equal(new[] { (501, "PAPER-A4", "9300000000011", 901, 1m) }, sent.Lines.Select(l => (l.Product, l.ProductID, l.Barcode, l.AlternateProductID, l.Quantity)));
			Assert.True(Assert.Single(All<ProductLabel>()).Posted);
		}

		[Fact]
		public void DeleteBatchRemovesItAndItsLinesOnly()
		{
			OpenLabels();
			NewBatch();
			Scan("9300000000035");
			Tap("AddItemButton");
			app.Host.Back();
			app.WaitFor("Product Labels");
			NewBatch();
			Scan("9300000000042");
			Tap("AddItemButton");
			app.Host.AnswerWith("No");
			Click("Delete");
			// Answering No keeps the batch and both lines.
			Assert.Equal(2, All<ProductLabelLine>().Count);
			app.Host.AnswerWith("Yes");
			Click("Delete");
			app.WaitFor("Product Labels");
			var kept = Assert.Single(All<ProductLabel>());
			// Delete acted on the open second batch, so only the first batch and its PEN-BLUE line
			// remain.
			Assert.Equal(new[] { (kept.Oid, "PEN-BLUE") }, All<ProductLabelLine>().Select(l => (l.ProductLabel, l.ProductID)));
			Assert.Single(app.Rows());
		}
	}
}
