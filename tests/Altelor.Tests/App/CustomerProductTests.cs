/*
 * Drives the App through the shared AppFixture host to check the customer and product pages. Each
 * test starts with LogOn, which restarts the server from its seed and launches the App on a new
 * data folder, so tests don't see each other's data. The helpers tap, pick rows or type, then pump
 * the UI until idle, and only then assert on list rows, visible labels or DeviceRequests.Log.
 * Server-side changes are made by editing Store data and stamping the row with Changed, so that
 * Refresh List downloads them. Static hooks such as ZXingScannerPage.ScanProvider and
 * DeviceRequests.Log are shared by every test, so a test that sets or fills them resets or clears
 * them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Altelor.App.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZXing.Net.Mobile.Forms;

namespace Altelor.Tests.App
{
	[Collection("App")]
	public class CustomerProductTests
	{
		/// <summary>
		/// One fixture instance serves every test in the "App" collection; the server, App host and
		/// static device hooks persist between tests.
		/// </summary>
		readonly AppFixture app;
		public CustomerProductTests(AppFixture app) { this.app = app; }

		/// <summary>
		/// Each action pumps until the App is idle, so the next assertion sees the page after the
		/// App's async loading has settled.
		/// </summary>
		void Tap(string text) { app.Host.Click(text); app.Host.PumpUntilIdle(10000); }
		void Row(string row, string list = null) { app.Host.Row(row, list); app.Host.PumpUntilIdle(10000); }
		void Search(string text) { app.Host.Type("SearchBar", text); app.Host.PumpUntilIdle(10000); }
		/// <summary>
		/// Keeps the text before the first " | " of each row: "C001 | Acme Office Supplies" gives
		/// "C001"; a row without the separator is returned whole.
		/// </summary>
		string[] Ids() => app.Rows().Select(r => r.Split(" | ")[0]).ToArray();
		bool Visible(string name) => app.Host.Find<VisualElement>(name)?.IsVisible == true;

		/// <summary>Texts of the labels shown on the current page, outside list rows.</summary>
		string[] Labels() => ((IElementController)app.Host.CurrentPage).Descendants().OfType<Label>()
			.Where(l => !Up(l).Any(e => e is Cell || e is VisualElement { IsVisible: false })).Select(l => l.Text).ToArray();
		/// <summary>
		/// Yields the element and then each ancestor up to the root. Labels uses it to drop any
		/// label inside a list Cell or under a hidden element.
		/// </summary>
		static IEnumerable<Element> Up(Element e) { for (; e != null; e = e.Parent) yield return e; }
		/// <summary>
		/// Passes when each text is a substring of some shown label, so "Bright Cafe" matches
		/// "Bright Cafe &amp; Bar". Labels with null text are skipped rather than failing.
		/// </summary>
		void Shows(params string[] texts) { var shown = Labels(); foreach (var t in texts) Assert.True(shown.Any(s => s?.Contains(t) == true), $"'{t}' not in: {string.Join(" / ", shown)}"); }

		void OpenCustomers() { app.LogOn(); app.OpenMenu("Customers"); app.WaitFor("Customers"); }
		/// <summary>
		/// The log is cleared after the card opens, so a test's assertion on it lists only the
		/// requests made by its own taps.
		/// </summary>
		void OpenCard(string id) { OpenCustomers(); Row(id); app.WaitFor("Customer"); DeviceRequests.Log.Clear(); }
		void OpenProducts() { app.LogOn(); app.OpenMenu("Products"); app.WaitFor("Products"); }
		/// <summary>
		/// Searching first puts the product's row in the list so Row can tap it.
		/// </summary>
		void ShowProduct(string id) { Search(id); Row(id); app.WaitFor("Product"); }
		void OpenProduct(string id) { OpenProducts(); ShowProduct(id); }
		/// <summary>
		/// The stock figures fill in after the Product page is shown, so this pumps until at least
		/// one Sites row carries "QOH: ", failing with the page description after 10 seconds.
		/// </summary>
		void WaitForSites() => Assert.True(app.Host.PumpUntil(() => app.Rows("ProductSitesList").Any(r => r.Contains("QOH: ")), 10000), app.Host.Describe());

		[Fact]
		public void FindCustomersByFilterTypeAndSearch()
		{
			OpenCustomers();
			Assert.Equal(new[] { "C001", "C002" }, Ids());
			Assert.Equal("All active customers", app.Host.Find<Label>("filterLabel").Text);
			// The choice is given before tapping Filter, which asks the user which filter to
			// apply.
			app.Host.AnswerWith("My prospects");
			Tap("Filter");
			Assert.Equal(new[] { "P001" }, Ids());
			app.Host.AnswerWith("My customers");
			Tap("Filter");
			Assert.Equal(new[] { "C001" }, Ids());
			app.Host.AnswerWith("All customers prospects");
			Tap("Filter");
			// Each filter replaces the last one: prospects alone give P001, "My customers" gives
			// C001, and the combined filter gives all three in ID order.
			Assert.Equal(new[] { "C001", "C002", "P001" }, Ids());

			Tap("Card Type");
			app.WaitFor("Select Card Type");
			Row("RETAIL");
			app.WaitFor("Customers");
			Assert.Equal("All customers prospects, RETAIL", app.Host.Find<Label>("filterLabel").Text);
			// The card type narrows the current filter and is appended to the filter label after a
			// comma.
			Assert.Equal(new[] { "C002", "P001" }, Ids());
			Search("dental");
			Assert.Equal(new[] { "P001" }, Ids());
			// "dental" finds P001 but "ental" finds nothing, so the search does not match any part
			// of a word.
			Search("ental");
			Assert.Empty(Ids());
			Search("C0");
			// Only C002 is left because the RETAIL card type still applies alongside the "C0"
			// search.
			Assert.Equal(new[] { "C002" }, Ids());
			app.Host.AnswerWith("All Card Types");
			Tap("Card Type");
			// Dropping the card type brings back C001, but P001 stays out because the "C0" search
			// text still applies.
			Assert.Equal(new[] { "C001", "C002" }, Ids());

			// The office renames a customer: Refresh List brings the change.
			var card = app.Store.Data.Cards.Single(c => c.CardID == "C002");
			card.Name = "Bright Cafe & Bar";
			// Without the change stamp the incremental download would skip the row and the list
			// would keep the old name.
			app.Changed(card);
			Tap("Refresh List");
			Assert.Equal(new[] { "C001 | Acme Office Supplies", "C002 | Bright Cafe & Bar" }, app.Rows());
		}

		[Fact]
		public void LookUpCustomerCardWithContactsAndAddresses()
		{
			OpenCard("C001");
			Shows("Acme Office Supplies", "C001", "TRADE", "Active", "02 9000 1001", "accounts@acme.example", "Head office", "BatchInvoicing", "20/05/2025", "1,520.50", "120.00");
			Assert.Equal(new[] { "Alice Wong | Office Manager", "Bob Lee | Accounts" }, app.Rows("ContactList"));
			Assert.Equal(new[] { "Acme Accounts, PO Box 77, Sydney, NSW 2001 | Account, Postal", "Acme Office Supplies, 12 George St, Sydney, NSW 2000 | Delivery, Physical" }, app.Rows("AddressList"));
			Assert.DoesNotContain("No data to display", Labels());

			// A card whose contacts are gone shows the list's message instead.
			DatabaseHelper.GetAsyncConnection().ExecuteAsync("DELETE FROM Person WHERE Card = ?", 102).Wait();
			app.Host.Back();
			app.WaitFor("Customers");
			Row("C002");
			app.WaitFor("Customer");
			Shows("Bright Cafe", "RETAIL");
			Assert.Empty(app.Rows("ContactList"));
			Assert.True(Visible("NoPersonData"));
			Assert.Single(app.Rows("AddressList"));
		}

		[Fact]
		public void PhoneAndEmailCustomerFromCard()
		{
			OpenCard("C001");
			Tap("02 9000 1001");
			Tap("accounts@acme.example");
			// Assert.Equal on the log also checks order and that nothing else was opened.
			Assert.Equal(new[] { "tel:02 9000 1001", "mailto:accounts@acme.example" }, DeviceRequests.Log);
		}

		[Fact]
		public void MapToCustomerAddress()
		{
			OpenCard("C001");
			Tap("Head office");
			Row("PO Box 77", "AddressList");
			// The address label and the address list row each open a map: the name is the
			// address's own name, and the mode is always Driving.
			Assert.Equal(new[] { "map:Acme Office Supplies|12 George St|Sydney|NSW|2000|Australia|Driving", "map:Acme Accounts|PO Box 77|Sydney|NSW|2001|Australia|Driving" }, DeviceRequests.Log);
		}

		[Fact]
		public void ViewContactAndPhoneOrEmailThem()
		{
			OpenCard("C001");
			Row("Alice Wong", "ContactList");
			app.WaitFor("Contact");
			Shows("Alice Wong", "Office Manager");
			Tap("02 9000 1001");
			Tap("0400 000 101");
			Tap("alice@acme.example");
			Assert.Equal(new[] { "tel:02 9000 1001", "tel:0400 000 101", "mailto:alice@acme.example" }, DeviceRequests.Log);
		}

		[Fact]
		public void FindProductByIdNameOrBarcodeAndRefresh()
		{
			OpenProducts();
			Search("PAPER");
			Assert.Equal(new[] { "PAPER-A4" }, Ids());
			Search("ballpoint blue");
			Assert.Equal(new[] { "PEN-BLUE" }, Ids());
			Search("9300000000028");
			Assert.Equal(new[] { "PAPER-A4" }, Ids());
			Search("no such thing");
			Assert.Empty(Ids());
			Assert.True(Visible("StkNoData"));

			// A scan on the Products page fills the search with the barcode; this one finds
			// PEN-BLUE through its alternate barcode.
			app.Host.Scan("9300000000035");
			app.Host.PumpUntilIdle(10000);
			Assert.Equal(new[] { "PEN-BLUE" }, Ids());
			// The scanner page opened by Scan reads this barcode when it appears. The provider is
			// static, so finally resets it to keep later tests from scanning it.
			ZXingScannerPage.ScanProvider = () => "9300000000042";
			try { Tap("Scan"); app.WaitFor("Products"); }
			finally { ZXingScannerPage.ScanProvider = null; }
			Assert.Equal("9300000000042", app.Host.Find<SearchBar>("SearchBar").Text);
			Assert.Equal(new[] { "STAPLER" }, Ids());

			var stapler = app.Store.Data.Products.Single(p => p.ProductID == "STAPLER");
			stapler.Name = "Heavy Duty Stapler";
			app.Changed(stapler);
			Tap("Refresh List");
			Assert.Equal(new[] { "STAPLER | Heavy Duty Stapler" }, app.Rows());

			// Archived products stay out whichever alternative of the search text matches.
			stapler.Status = Altelor.Core.Portable.Enumerations.ProductStatus.Archived;
			app.Changed(stapler);
			Tap("Refresh List");
			Assert.Empty(app.Rows());
		}

		[Fact]
		public void ViewProductDetails()
		{
			OpenProduct("PAPER-A4");
			Shows("A4 Copy Paper 80gsm Ream", "PAPER-A4", "Paper", "Active", "01/05/2025", "08/05/2025", "01/06/2025", "S001", "A4-80", "GST", "EA");
			Assert.Equal(new[] { "S001 | Paper Mills Ltd" }, app.Rows("ListProductSupplier"));
			var prices = app.Rows("ProductPriceLevelListView");
			Assert.Equal(new[] { "RETAIL", "TRADE" }, prices.Select(r => r.Split(" | ")[0]));
			// A price row shows the ex-tax and inc-tax prices of its level.
			Assert.Contains("6.32 ex / ", prices[0]);
			Assert.Contains("6.95 inc", prices[0]);
		}

		[Fact]
		public void CheckLiveStockPerSite()
		{
			OpenProducts();
			// Stock moved on the server after the catalogue came down: the Sites list shows the server's figure.
			app.Store.Data.Products.Single(p => p.Oid == 501).ProductSites.Single(s => s.Oid == 601).QuantityOnHand = 150;
			ShowProduct("PAPER-A4");
			WaitForSites();
			Assert.Equal(new[] { "MAIN | QOH: 150  |  Net QOH: 132 | Primary Location: A01", "NORTH | QOH: 40  |  Net QOH: 40 | Primary Location: N01" }, app.Rows("ProductSitesList"));
		}

		[Fact]
		public void ViewSellPriceByLevel()
		{
			OpenProduct("PAPER-A4");
			Row("TRADE", "ProductPriceLevelListView");
			app.WaitFor("Product Pricing");
			Shows("A4 Copy Paper 80gsm Ream", "TRADE", "5.00", "5.50", "31.6%", "24%");
		}

		[Fact]
		public void ViewProductSupplier()
		{
			OpenProduct("PAPER-A4");
			Row("S001", "ListProductSupplier");
			app.WaitFor("Product Supplier");
			Shows("A4 Copy Paper 80gsm Ream", "S001", "PM-A480", "BOX", "45.60");
			// Assert.Contains on the array needs a label whose whole text is "2", not just a label
			// containing it.
			Assert.Contains("2", Labels());
		}

		[Fact]
		public void ViewAlternateIds()
		{
			OpenProduct("PAPER-A4");
			Tap("Alternate IDs");
			app.WaitFor("Product Alternate IDs");
			Assert.Equal(new[] { "9300000000011 | EAN13 | EA", "9300000000028 | EAN13 | BOX" }, app.Rows());
			Row("9300000000028");
			app.WaitFor("Product Alternate");
			Shows("9300000000028", "EAN13", "BOX");
		}

		[Fact]
		public void ViewAssociatedProducts()
		{
			OpenProduct("PAPER-A4");
			Tap("Associated Products");
			app.WaitFor("Product Associations");
			Assert.Equal(new[] { "Blue Ballpoint Pen" }, app.Rows());
			Row("0");
			app.WaitFor("Product Association");
			Shows("A4 Copy Paper 80gsm Ream", "Blue Ballpoint Pen", "Related");
		}

		[Fact]
		public void ViewKitComponents()
		{
			OpenProduct("KIT-DESK");
			Tap("Kit Items");
			app.WaitFor("Product Kit Items");
			Assert.Equal(new[] { "Desktop Stapler", "Blue Ballpoint Pen" }, app.Rows());
			Row("1");
			app.WaitFor("Product Kit Item");
			Shows("Desk Starter Kit", "Blue Ballpoint Pen", "10.00");
		}

		[Fact]
		public void ViewProductParts()
		{
			OpenProduct("COPIER-X1");
			Tap("Parts");
			app.WaitFor("Product Parts");
			Assert.Equal(new[] { "TONER-X1", "DRUM-X1" }, app.Rows());
			Row("DRUM-X1");
			app.WaitFor("Product Page");
			Shows("DRUM-X1", "Drum Unit X1");
		}

		[Fact]
		public void ReadProductNotes()
		{
			OpenProduct("PAPER-A4");
			Tap("Notes");
			app.WaitFor("Notes");
			Assert.Equal(new[] { "Store flat and dry; do not stack more than 5 boxes." }, app.Rows());
			Row("0");
			app.WaitFor("Note");
			Shows("Store flat and dry; do not stack more than 5 boxes.");
		}

		[Fact]
		public void ViewProductImage()
		{
			OpenProduct("PAPER-A4");
			Tap("Image");
			app.WaitFor("Product Images");
			var source = (StreamImageSource)app.Host.Find<Image>("ProductImageLabel").Source;
			var bytes = new MemoryStream();
			source.Stream(CancellationToken.None).Result.CopyTo(bytes);
			// The shown image's bytes must equal the server's stored image for product 501.
			Assert.Equal(app.Store.Data.ProductImages[501].Image, bytes.ToArray());
			Assert.DoesNotContain("No Image Available", Labels());

			// The image is asked for on each visit: once gone from the server, the page says so.
			app.Store.Data.ProductImages.Remove(501);
			app.Host.Back();
			app.WaitFor("Product");
			Tap("Image");
			app.WaitFor("Product Images");
			Assert.True(Visible("NoImageLabel"));
		}

		[Fact]
		public void OpenSiteStockAndBinLocations()
		{
			OpenProduct("PAPER-A4");
			WaitForSites();
			Row("MAIN", "ProductSitesList");
			app.WaitFor("Product Site");
			Shows("MAIN", "144", "132", "547.20");
			Tap("Product Locations");
			app.WaitFor("Product Locations");
			Assert.Equal(new[] { "A01", "RECV" }, app.Rows());
			Row("RECV");
			app.WaitFor("Product Location");
			Shows("RECV", "Main Warehouse", "Waiting", "24");
			// A label reading exactly "24" must exist; Shows alone would also accept "24" inside a
			// longer text.
			Assert.Contains("24", Labels());
		}
	}
}
