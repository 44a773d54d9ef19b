/*
 * Data and request handlers of the Altelor server replacement (see Program.cs). Rows are the
 * Core App DTOs read from seed.json; each change stamps the row with the time, which the
 * LastUpdated downloads and the refresh overview compare against. Rows leaving a list (picked,
 * put away, finalised) stay as tombstones (IsDeleted). Every request but AppGetServerTime is
 * checked against RequestHeader.UserName/Password: log-on refusals come back in-band, others as
 * 401. Queued postings check the row's state first, so a resent posting changes nothing.
 */
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using DeliveryOptionResponse = Altelor.Core.DataTransferObjects.General.DeliveryOptionResponse;
using DeliveryOptions = Altelor.Core.DataTransferObjects.General.DeliveryOptions;
using Altelor.Core.Portable.Enumerations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AltelorServer;

public class Login { public string UserName, Password; }
public class Attachment { public int Oid, ServiceCall; public string FileName, ContentType; public byte[] Data; }
public class CarrierRate { public string carriername, service, accno, carrzone, optionid, simpleestdelivery; public decimal Base, PerKg; }

/// <summary>The shape of seed.json: DTO rows in their wire form, plus server-only logins, attachments and carrier rates.</summary>
public class Data
{
	public List<Login> Logins;
	public List<User> Users;
	public List<Site> Sites;
	public List<SystemReference> SystemReferences;
	public List<CardType> CardTypes;
	public List<Card> Cards;
	public List<Address> Addresses;
	public List<Person> Persons;
	public List<Location> Locations;
	public List<ProductUnit> ProductUnits;
	public List<Product> Products;
	public List<ProductLocation> ProductLocations;
	public Dictionary<int, ProductImage> ProductImages;
	public List<Note> Notes;
	public List<SaleShipment> SaleShipments;
	public List<StockTransferOut> StockTransferOuts;
	public List<PurchaseReceipt> PurchaseReceipts;
	public List<Machine> Machines;
	public List<ServiceCall> ServiceCalls;
	public List<Attachment> Attachments;
	public List<StandardNote> StandardNotes;
	public List<Delivery> Deliveries;
	public List<CarrierRate> CarrierRates;
}

public sealed class Store
{
	public Data Data { get; }
	// What the App posted that has no place in the rows above.
	public Dictionary<string, int> Workstations { get; } = new();
	public Dictionary<int, AppEndSaleShipmentPicking> ShipmentEnds { get; } = new();
	public List<ProductLabel> ProductLabels { get; } = new();
	public List<Stocktake> Stocktakes { get; } = new();
	public List<ServiceCallActivity> Activities { get; } = new();
	public List<string> Uploads { get; } = new();

	private readonly string uploadDirectory;
	private readonly Dictionary<object, DateTime> modified = new(ReferenceEqualityComparer.Instance);
	private readonly Dictionary<string, Func<JObject, User, object>> handlers = new();
	private int lastOid = 100000;

	public Store(string dataDirectory)
	{
		this.uploadDirectory = Path.Combine(dataDirectory, "uploads");
		using var seed = new StreamReader(typeof(Store).Assembly.GetManifestResourceStream("seed.json"));
		this.Data = JsonConvert.DeserializeObject<Data>(seed.ReadToEnd(), new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error });
		this.AddHandlers();
	}

	public async Task<IResult> ReplyAsync(string name, HttpRequest request)
	{
		if (!this.handlers.TryGetValue(name, out var handler)) return Results.NotFound();
		JObject json;
		try { json = JObject.Parse(await new StreamReader(request.Body).ReadToEndAsync()); }
		catch (JsonException) { return Results.BadRequest(); }
		object result;
		lock (this)
		{
			var user = this.Authenticate(json["RequestHeader"]?.ToObject<AppRequestHeader>());
			if (user == null && name != nameof(AppValidateCredentials) && name != nameof(AppGetServerTime)) return Results.Unauthorized();
			result = handler(json, user);
		}
		if (result is Attachment attachment) return Results.Bytes(attachment.Data, attachment.ContentType);
		return result == null ? Results.NotFound() : Results.Text(JsonConvert.SerializeObject(result), "application/json; charset=utf-8");
	}

	private User Authenticate(AppRequestHeader header)
	{
		var login = this.Data.Logins.FirstOrDefault(l => string.Equals(l.UserName, header?.UserName, StringComparison.OrdinalIgnoreCase) && l.Password == header.Password);
		return login == null ? null : this.Data.Users.FirstOrDefault(u => !u.IsDeleted && string.Equals(u.UserName, login.UserName, StringComparison.OrdinalIgnoreCase));
	}

	private void On<T>(Func<T, User, object> handler) => this.handlers[typeof(T).Name] = (json, user) => handler(json.ToObject<T>(), user);

	public void Touch(object row) => this.modified[row] = DateTime.Now;

	/// <summary>MinValue: every live row; otherwise every row (tombstones too) changed at or after since.</summary>
	private List<T> Changed<T>(IEnumerable<T> rows, DateTime since)
	{
		if (since.Kind == DateTimeKind.Utc) since = since.ToLocalTime();
		return rows.Where(r => since == DateTime.MinValue
			? !(bool)r.GetType().GetProperty("IsDeleted").GetValue(r)
			: this.modified.TryGetValue(r, out var at) && at >= since).ToList();
	}

	private User UserOf(int? oid) => this.Data.Users.FirstOrDefault(u => u.Oid == oid);

	private decimal UnitQuantity(int productUnit) => this.Data.ProductUnits.FirstOrDefault(u => u.Oid == productUnit)?.Quantity ?? 1;

	/// <summary>Adds quantity (eaches, negative to take) at a location and its site.</summary>
	private void Move(int product, int location, decimal quantity)
	{
		var p = this.Data.Products.FirstOrDefault(x => x.Oid == product);
		var l = this.Data.Locations.FirstOrDefault(x => x.Oid == location);
		if (p == null || l == null || quantity == 0) return;
		p.ProductSites ??= new();
		var site = p.ProductSites.FirstOrDefault(s => s.SiteOid == l.Site);
		if (site == null) p.ProductSites.Add(site = new ProductSite { Oid = ++this.lastOid, SiteOid = l.Site, ProductOid = product, PrimaryLocationOid = location });
		site.QuantityOnHand += quantity;
		site.NetQuantityOnHand += quantity;
		var at = this.Data.ProductLocations.FirstOrDefault(x => x.Product == product && x.Location == location);
		if (at == null) this.Data.ProductLocations.Add(at = new ProductLocation { Oid = ++this.lastOid, ProductSite = site.Oid, Product = product, Location = location, LocationCode = l.Code, SiteName = this.Data.Sites.FirstOrDefault(s => s.Oid == l.Site)?.Name, SupplyType = l.SupplyType.ToString() });
		at.QuantityOnHand += quantity;
		this.Touch(p);
		this.Touch(at);
	}

	private void AddHandlers()
	{
		var d = this.Data;

		// Log on, users, sites, settings
		this.On<AppValidateCredentials>((r, u) =>
		{
			if (u == null) return new AppValidateCredentialsResponse { ErrorMessage = "Invalid user name or password." };
			var device = r.DeviceID ?? r.RequestHeader.DeviceID ?? string.Empty;
			if (!this.Workstations.TryGetValue(device, out var workstation)) this.Workstations[device] = workstation = ++this.lastOid;
			return new AppValidateCredentialsResponse { LoggedUser = u, WorkstationOid = workstation };
		});
		this.On<AppGetServerTime>((r, u) => new AppGetServerTimeResponse { ServerTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified) });
		this.On<AppGetRefreshOverview>((r, u) =>
		{
			var tables = new Dictionary<string, IEnumerable<object>>
			{
				["Site"] = d.Sites, ["SystemReference"] = d.SystemReferences, ["User"] = d.Users, ["CardType"] = d.CardTypes, ["Card"] = d.Cards,
				["Address"] = d.Addresses, ["Person"] = d.Persons, ["Location"] = d.Locations, ["ProductUnit"] = d.ProductUnits, ["Product"] = d.Products,
				["SaleShipment"] = d.SaleShipments, ["StockTransferOut"] = d.StockTransferOuts, ["PurchaseReceipt"] = d.PurchaseReceipts,
				["StandardNote"] = d.StandardNotes, ["Machine"] = d.Machines, ["ServiceCall"] = d.ServiceCalls, ["Delivery"] = d.Deliveries, ["Note"] = d.Notes,
			};
			var response = new AppGetRefreshOverviewResponse();
			foreach (var (table, rows) in tables)
			{
				var since = (DateTime?)typeof(AppGetRefreshOverview).GetProperty(table + "LastUpdated").GetValue(r);
				typeof(AppGetRefreshOverviewResponse).GetProperty(table + "IsUpdated").SetValue(response, since == null || this.Changed(rows, since.Value).Count > 0);
			}
			return response;
		});
		this.On<AppGetSites>((r, u) => new AppGetSitesResponse { Sites = this.Changed(d.Sites, r.LastUpdated) });
		this.On<AppGetUsers>((r, u) => new AppGetUsersResponse { Users = this.Changed(d.Users, r.LastUpdated) });
		this.On<AppGetSystemReferences>((r, u) => new AppGetSystemReferencesResponse { SystemReferences = this.Changed(d.SystemReferences, r.LastUpdated) });
		this.On<AppSaveLocalDatabase>((r, u) =>
		{
			if (r.Database == null || r.Database.Length == 0) return new AppSaveLocalDatabaseResponse { Result = false };
			string Clean(string s) => string.Concat((s ?? string.Empty).Select(c => char.IsLetterOrDigit(c) ? c : '-'));
			var fileName = $"{Clean(u.UserName)}_{Clean(r.RequestHeader.DeviceID)}_{DateTime.Now:yyyyMMddHHmmss}.db3";
			Directory.CreateDirectory(this.uploadDirectory);
			File.WriteAllBytes(Path.Combine(this.uploadDirectory, fileName), r.Database);
			this.Uploads.Add(fileName);
			return new AppSaveLocalDatabaseResponse { Result = true, Filename = fileName };
		});

		// Cards, persons, addresses
		this.On<AppGetCardTypes>((r, u) => new AppGetCardTypesResponse { CardTypes = this.Changed(d.CardTypes, r.LastUpdated) });
		this.On<AppGetCards>((r, u) => new AppGetCardsResponse { Cards = this.Changed(d.Cards, r.LastUpdated) });
		this.On<AppGetAddresses>((r, u) => new AppGetAddressesResponse { Addresses = this.Changed(d.Addresses, r.LastUpdated) });
		this.On<AppGetPersons>((r, u) => new AppGetPersonsResponse { People = this.Changed(d.Persons, r.LastUpdated) });

		// Products
		this.On<AppGetProductUnits>((r, u) => new AppGetProductUnitsResponse { ProductUnits = this.Changed(d.ProductUnits, r.LastUpdated) });
		this.On<AppGetLocations>((r, u) => new AppGetLocationsResponse { Locations = this.Changed(d.Locations, r.LastUpdated) });
		this.On<AppGetProducts>((r, u) =>
		{
			var changed = this.Changed(d.Products, r.LastUpdated);
			return new AppGetProductsResponse
			{
				Products = changed.Where(p => !p.IsDeleted).OrderBy(p => p.Oid).Skip(r.Offset).Take(r.Limit > 0 ? r.Limit : int.MaxValue).ToList(),
				Deleted = r.Offset == 0 ? changed.Where(p => p.IsDeleted).ToList() : new(),
			};
		});
		this.On<AppGetProductSites>((r, u) => new AppGetProductSitesResponse { ProductSites = d.Products.FirstOrDefault(p => p.Oid == r.Product?.Oid)?.ProductSites ?? new() });
		this.On<AppGetProductLocations>((r, u) => new AppGetProductLocationsResponse
		{
			ProductLocations = this.Changed(d.ProductLocations, r.LastUpdated).Where(l => (r.Product == null || l.Product == r.Product) && (r.Location == null || l.Location == r.Location)).ToList(),
		});
		this.On<AppGetProductImage>((r, u) => new AppGetProductImageResponse { ProductImage = d.ProductImages.GetValueOrDefault(r.Product) });
		this.On<AppFinaliseProductLabel>((r, u) =>
		{
			if (r.ProductLabel != null && !this.ProductLabels.Any(l => l.Oid == r.ProductLabel.Oid && l.Date == r.ProductLabel.Date)) this.ProductLabels.Add(r.ProductLabel);
			return new { };
		});

		// Sale shipments
		this.On<AppGetSaleShipments>((r, u) => new AppGetSaleShipmentsResponse { SaleShipments = this.Changed(d.SaleShipments, r.LastUpdated) });
		this.On<AppGetSaleShipmentPicker>((r, u) => new AppGetSaleShipmentPickerResponse { Picker = this.UserOf(d.SaleShipments.FirstOrDefault(s => s.Oid == r.SaleShipment?.Oid)?.PickerOid) });
		this.On<AppSetSaleShipmentPicker>((r, u) =>
		{
			var s = d.SaleShipments.FirstOrDefault(x => x.Oid == r.SaleShipment?.Oid);
			var picker = r.SaleShipment?.PickerOid > 0 ? r.SaleShipment.PickerOid : u.Oid;
			if (s == null || s.IsDeleted || (s.PickerOid > 0 && s.PickerOid != picker)) return false;
			s.PickerOid = picker;
			s.PickingStatus = PickingStatus.Picking;
			this.Touch(s);
			return true;
		});
		this.On<AppGetDeliveryOptions>((r, u) =>
		{
			// Chargeable kg: per consignment line, items x the greater of weight (kg) and cubic weight (cm3 / 4000).
			var kilograms = (r.Consignments ?? new()).Sum(c => Math.Max(1, c.Item) * Math.Max(c.Weight, c.Length * c.Width * c.Height / 4000m));
			if (kilograms <= 0) return new AppGetDeliveryOptionsResponse { Result = false };
			var options = d.CarrierRates.Select(c => new DeliveryOptions
			{
				accno = c.accno, carriername = c.carriername, carrzone = c.carrzone, optionid = c.optionid, service = c.service, simpleestdelivery = c.simpleestdelivery,
				primarypricing = Math.Round(c.Base + c.PerKg * kilograms, 2),
				secondarypricing = Math.Round((c.Base + c.PerKg * kilograms) * 0.1m, 2),
			}).OrderBy(o => o.primarypricing).ToList();
			options[0].recommended = true;
			return new AppGetDeliveryOptionsResponse { Result = true, Options = new DeliveryOptionResponse { Recommended = options[0], OtherOptions = options } };
		});
		this.On<AppEndSaleShipmentPicking>((r, u) =>
		{
			var s = d.SaleShipments.FirstOrDefault(x => x.Oid == r.SaleShipment?.Oid);
			if (s == null || s.IsDeleted) return new AppEndSaleShipmentResponse();
			foreach (var line in r.SaleShipment.Lines ?? new())
			{
				var stored = s.Lines.FirstOrDefault(l => l.Oid == line.Oid);
				if (stored == null) continue;
				stored.EachQuantityScanned = line.EachQuantityScanned;
				stored.ManualEachQuantityScanned = line.ManualEachQuantityScanned;
				stored.EachQuantityPicked = line.EachQuantityPicked;
			}
			s.ConsignmentItems = r.SaleShipment.ConsignmentItems;
			s.ConsignmentNote = r.SaleShipment.ConsignmentNote;
			this.ShipmentEnds[s.Oid] = r;
			s.PickerOid = null;
			if (r.Option == EndSaleShipmentPickingOption.LeaveShipmentOpen)
			{
				s.PickingStatus = PickingStatus.None;
			}
			else
			{
				foreach (var line in s.Lines) this.Move(line.ProductOid, line.LocationOid, -(line.EachQuantityPicked ?? 0));
				s.PickingStatus = PickingStatus.Posted;
				s.IsDeleted = true;
			}
			this.Touch(s);
			return new AppEndSaleShipmentResponse();
		});

		// Stock transfers
		this.On<AppGetStockTransferOuts>((r, u) => new AppGetStockTransferOutsResponse { StockTransferOuts = this.Changed(d.StockTransferOuts, r.LastUpdated) });
		this.On<AppGetStockTransferOutPicker>((r, u) => new AppGetStockTransferOutPickerResponse { Picker = this.UserOf(d.StockTransferOuts.FirstOrDefault(t => t.Oid == r.StockTransferOut?.Oid)?.PickerOid) });
		this.On<AppSetStockTransferOutPicker>((r, u) =>
		{
			var t = d.StockTransferOuts.FirstOrDefault(x => x.Oid == r.StockTransferOut?.Oid);
			var picker = r.StockTransferOut?.PickerOid > 0 ? r.StockTransferOut.PickerOid : u.Oid;
			if (t == null || t.IsDeleted || (t.PickerOid > 0 && t.PickerOid != picker)) return false;
			t.PickerOid = picker;
			t.PickingStatus = PickingStatus.Picking;
			this.Touch(t);
			return true;
		});
		this.On<AppEndStockTransferOutPicking>((r, u) =>
		{
			var t = d.StockTransferOuts.FirstOrDefault(x => x.Oid == r.StockTransferOut?.Oid);
			if (t == null) return false;
			if (t.IsDeleted) return true;
			foreach (var line in r.StockTransferOut.Lines ?? new())
			{
				var stored = t.Lines.FirstOrDefault(l => l.Oid == line.Oid);
				if (stored == null) continue;
				stored.EachQuantityScanned = line.EachQuantityScanned;
				stored.ManualEachQuantityScanned = line.ManualEachQuantityScanned;
				stored.EachQuantityPicked = line.EachQuantityPicked;
				this.Move(stored.ProductOid, stored.LocationOid, -(stored.EachQuantityPicked ?? 0));
			}
			t.PickingStatus = PickingStatus.Picked;
			t.IsDeleted = true;
			this.Touch(t);
			return true;
		});

		// Purchase receipts (put-away)
		this.On<AppGetPurchaseReceipts>((r, u) => new AppGetPurchaseReceiptsResponse { PurchaseReceipts = this.Changed(d.PurchaseReceipts, r.LastUpdated) });
		this.On<AppGetPurchaseReceiptPicker>((r, u) => new AppGetPurchaseReceiptPickerResponse { Picker = this.UserOf(d.PurchaseReceipts.FirstOrDefault(p => p.Oid == r.PurchaseReceipt?.Oid)?.PickerOid) });
		this.On<AppSetPurchaseReceiptPicker>((r, u) =>
		{
			var p = d.PurchaseReceipts.FirstOrDefault(x => x.Oid == r.PurchaseReceipt?.Oid);
			var picker = r.PurchaseReceipt?.PickerOid > 0 ? r.PurchaseReceipt.PickerOid : u.Oid;
			if (p == null || p.IsDeleted || (p.PickerOid > 0 && p.PickerOid != picker)) return false;
			p.PickerOid = picker;
			p.PutAwayStatus = PutAwayStatus.Picking;
			this.Touch(p);
			return true;
		});
		this.On<AppEndStockPutAway>((r, u) =>
		{
			var p = d.PurchaseReceipts.FirstOrDefault(x => x.Oid == r.PurchaseReceipt?.Oid);
			if (p == null || p.IsDeleted) return new { };
			foreach (var line in r.PurchaseReceipt.Lines ?? new())
			{
				// A line split on the device has no ServerOid: it takes its stock from the first line of that product.
				var stored = p.Lines.FirstOrDefault(l => line.ServerOid > 0 && l.ServerOid == line.ServerOid);
				var source = stored ?? p.Lines.FirstOrDefault(l => l.ProductOid == line.ProductOid);
				if (source == null || line.PutAwayLocationOid == null) continue;
				if (stored == null)
				{
					p.Lines.Add(stored = new PurchaseReceiptLine
					{
						Oid = ++this.lastOid, ServerOid = this.lastOid, PurchaseReceiptOid = p.Oid, LineNumber = p.Lines.Count + 1, ProductOid = source.ProductOid, ProductName = source.ProductName,
						ProductUnitOid = source.ProductUnitOid, LocationOid = source.LocationOid, UnitPriceIncTax = source.UnitPriceIncTax, UnitTax = source.UnitTax,
					});
				}
				stored.UnitQuantityReceived = line.UnitQuantityReceived;
				stored.PutAwayLocationOid = line.PutAwayLocationOid;
				stored.LocationManuallyScanned = line.LocationManuallyScanned;
				var each = line.UnitQuantityReceived * this.UnitQuantity(stored.ProductUnitOid);
				this.Move(stored.ProductOid, stored.LocationOid, -each);
				this.Move(stored.ProductOid, line.PutAwayLocationOid.Value, each);
			}
			p.PutAwayStatus = PutAwayStatus.Picked;
			p.PickerOid = null;
			p.IsDeleted = true;
			this.Touch(p);
			return new { };
		});

		// Stocktakes: counts (eaches) replace the quantity at each product x location of the user's site.
		this.On<AppFinaliseStocktake>((r, u) =>
		{
			var stocktake = r.Stocktake;
			if (stocktake == null || this.Stocktakes.Any(s => s.ReferenceNumber == stocktake.ReferenceNumber)) return new { };
			this.Stocktakes.Add(stocktake);
			var site = u.SiteOid;
			var counted = (stocktake.Lines ?? new()).GroupBy(l => (l.Product, l.LocationOid)).ToDictionary(g => g.Key, g => g.Sum(l => l.QuantityCounted));
			if (stocktake.ClearStockMode is ClearStockMode.FinalStocktake or ClearStockMode.Immediately)
			{
				// These modes also zero what was not counted at the site.
				foreach (var at in d.ProductLocations.Where(x => d.Locations.Any(l => l.Oid == x.Location && l.Site == site) && !counted.ContainsKey((x.Product, x.Location))).ToList())
					this.Move(at.Product, at.Location, -at.QuantityOnHand);
			}
			foreach (var ((product, location), quantity) in counted)
				this.Move(product, location, quantity - (d.ProductLocations.FirstOrDefault(x => x.Product == product && x.Location == location)?.QuantityOnHand ?? 0));
			return new { };
		});

		// Service calls
		this.On<AppGetServiceCalls>((r, u) => new AppGetServiceCallsResponse { ServiceCalls = this.Changed(d.ServiceCalls.Where(c => c.AssignedToOid == u.Oid), r.LastUpdated) });
		this.On<AppGetMachines>((r, u) => new AppGetMachinesResponse { Machines = this.Changed(d.Machines, r.LastUpdated) });
		this.On<AppGetStandardNotes>((r, u) => new AppGetStandardNotesResponse { StandardNotes = this.Changed(d.StandardNotes, r.LastUpdated) });
		this.On<AppUpdateServiceActivity>((r, u) =>
		{
			if (r.Activity != null)
			{
				this.Activities.RemoveAll(a => a.ServiceCallOid == r.Activity.ServiceCallOid && a.Oid == r.Activity.Oid);
				this.Activities.Add(r.Activity);
			}
			return new AppUpdateServiceActivityResponse { Success = r.Activity != null };
		});
		this.On<AppFinaliseServiceCall>((r, u) =>
		{
			var c = d.ServiceCalls.FirstOrDefault(x => x.Oid == r.ServiceCall?.Oid);
			if (c == null || c.IsDeleted) return new { };
			var site = u.SiteOid;
			foreach (var activity in r.ServiceCall.Activities ?? new())
			{
				this.Activities.RemoveAll(a => a.ServiceCallOid == c.Oid && a.Oid == activity.Oid);
				this.Activities.Add(activity);
				foreach (var part in activity.Parts ?? new())
				{
					var from = d.Products.FirstOrDefault(p => p.Oid == part.ProductOid)?.ProductSites?.FirstOrDefault(s => s.SiteOid == site)?.PrimaryLocationOid;
					if (from > 0) this.Move(part.ProductOid, from.Value, -part.UnitQuantityUsed * this.UnitQuantity(part.ProductUnitOid));
				}
			}
			c.Activities = r.ServiceCall.Activities;
			c.MeterCounts = r.ServiceCall.MeterCounts;
			c.Signature = r.ServiceCall.Signature;
			c.SignedBy = r.ServiceCall.SignedBy;
			c.Status = TransactionStatus.Posted;
			c.IsDeleted = true;
			this.Touch(c);
			return new { };
		});
		this.On<AppGetServiceCallAttachments>((r, u) => new AppGetServiceCallAttachmentsResponse
		{
			FileAttachments = d.Attachments.Where(a => a.ServiceCall == r.ServiceCall).Select(a => new FileAttachment { Oid = a.Oid, FileName = a.FileName, Size = a.Data.Length }).ToList(),
		});
		this.On<AppGetAttachment>((r, u) => d.Attachments.FirstOrDefault(a => a.Oid == r.FileAttachment));

		// Deliveries: the user's runs, plus the state (or a tombstone) of every run the device still holds open.
		this.On<AppGetDeliveries>((r, u) =>
		{
			var deliveries = this.Changed(d.Deliveries.Where(x => x.AssignedTo == u.Oid), r.LastUpdated);
			foreach (var key in (r.Keys ?? new()).Where(k => deliveries.All(x => x.Oid != k)))
			{
				var delivery = d.Deliveries.FirstOrDefault(x => x.Oid == key);
				deliveries.Add(delivery?.AssignedTo == u.Oid ? delivery : new Delivery { Oid = key, IsDeleted = true });
			}
			return new AppGetDeliveriesResponse { Deliveries = deliveries };
		});
		this.On<AppSaveDeliveryLine>((r, u) =>
		{
			var delivery = d.Deliveries.FirstOrDefault(x => x.Lines?.Any(l => l.Oid == r.DeliveryLine?.Oid) == true);
			if (delivery == null) return new AppSaveDeliveryLineResponse();
			var line = delivery.Lines.First(l => l.Oid == r.DeliveryLine.Oid);
			line.IsDelivered = r.DeliveryLine.IsDelivered;
			line.AcceptedBy = r.DeliveryLine.AcceptedBy;
			line.Notes = r.DeliveryLine.Notes;
			line.DeliveryLineDate = r.DeliveryLine.DeliveryLineDate;
			line.Latitude = r.DeliveryLine.Latitude;
			line.Longitude = r.DeliveryLine.Longitude;
			line.Signature = r.DeliveryLine.Signature;
			line.SignatureFileName = r.DeliveryLine.SignatureFileName;
			if (delivery.Status == "Open") delivery.Status = "InProgress";
			this.Touch(delivery);
			return new AppSaveDeliveryLineResponse { DeliveryLine = line };
		});
		this.On<AppPostDelivery>((r, u) =>
		{
			var delivery = d.Deliveries.FirstOrDefault(x => x.Oid == r.Delivery?.Oid);
			if (delivery != null && delivery.Status != "Posted")
			{
				delivery.Status = "Posted";
				this.Touch(delivery);
			}
			return new AppPostDeliveryResponse();
		});

		// Notes
		this.On<AppGetNotes>((r, u) => new AppGetNotesResponse { Notes = this.Changed(d.Notes, r.LastUpdated) });
	}
}
