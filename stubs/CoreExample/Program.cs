// Example of Altelor.Core in use, as a point-of-sale caller would: the caller's own product, level,
// contract and line types implement Core's pricing interfaces, and SellPriceHelper prices a sale.
// Run: dotnet run --project stubs/CoreExample
using System;
using System.Collections.Generic;
using Altelor.Core.BusinessLogic;
using Altelor.Core.Enumerations;
using Altelor.Core.Functions;
using Altelor.Core.Interface;

var gst = new Tax(10);
var bulk = new Level(2, false, null);
var retail = new Level(1, true, bulk);
var stock = new Category();
var paint = new Product(100, "Paint 4L", stock, gst);
paint.Levels.Add(new ProductLevel(paint, retail, 55m, 50m, 0));
paint.Levels.Add(new ProductLevel(paint, bulk, 49.5m, 45m, 10)); // from 10 tins
var brush = new Product(200, "Brush 50mm", stock, gst);
brush.Levels.Add(new ProductLevel(brush, retail, 11m, 10m, 0));
var brushDeal = new Contract(1, new ProductEntry(200, ContractPriceType.DiscountFromSellPercent, 20)); // 20% off brushes

var sale = new[] { new SaleLine(paint, 12, gst), new SaleLine(brush, 3, gst) };
var prices = SellPriceHelper.GetProductPriceCollection(null, retail, new IContract[] { brushDeal }, sale, (a, b) => a == b, false);

decimal total = 0;
foreach (var line in sale)
{
	var price = prices.GetPrice(PriceGroup.Sell, line.Product.Oid);
	var each = MathFunctions.Round(price.GetPriceWithDiscount(), 2);
	total += each * line.EachQuantity;
	Console.WriteLine($"{((Product)line.Product).Name,-12} {line.EachQuantity,3} x {each,7:0.00}  ({price.PriceLevelType}{(price.Contract != null ? $", contract {price.Contract}, {price.GetDiscountPercent():0}% off {price.Price:0.00}" : "")})");
}
Console.WriteLine($"Total inc tax {total:0.00}, cash {MathFunctions.RoundCash(total):0.00}");

record Tax(decimal Value) : ITaxCode { public int Oid => 1; }
record Category : ICategory { public CategoryType CategoryType => CategoryType.StockControlProducts; public int Oid => 1; }
record Level(int Oid, bool Default, IPriceLevel NextPriceLevel) : IPriceLevel
{
	public bool CompetitorPrice => false;
	public IPriceLevel DiscountForPriceLevel => null;
	public double DiscountPercent => 0;
}
record Product(int Oid, string Name, ICategory Category, ITaxCode TaxCodeSell) : IProduct
{
	public List<IProductPriceLevel> Levels { get; } = new();
	public bool AllowSellPriceDiscounts => true;
	public decimal EachCost => 0;
	public IEnumerable<IProductPriceLevel> ProductPriceLevels => Levels;
	public decimal SellUnit => 1;
	public IProductSupplier PrimaryProductSupplier => null;
}
record ProductLevel(IProduct Product, IPriceLevel PriceLevel, decimal FixedPriceIncTax, decimal FixedPriceExTax, decimal SellPriceBreak) : IProductPriceLevel
{
	public CalculationMethod? CalculationMethod => Altelor.Core.Enumerations.CalculationMethod.FixedSell;
	public decimal MarkupFromCost => 0;
	public int Oid => PriceLevel.Oid;
	public IPriceLevel DiscountForPriceLevel => null;
	public double? DiscountPercent => null;
}
record ProductEntry(int? Product, ContractPriceType ContractPriceType, decimal Value) : IProductContract
{
	public IPriceLevel PriceLevel => null;
	public decimal MaximumQuantity => 0;
	public decimal MaximumValue => 0;
	public decimal MinimumQuantity => 0;
	public decimal MinimumValue => 0;
	public int? ReplacementProduct => null;
}
record Contract(int Oid, IProductContract Entry) : IContract
{
	public ContractPriceType ContractPriceType => ContractPriceType.DiscountFromSellPercent;
	public IPriceLevel PriceLevel => null;
	public decimal Value => 0;
	public bool AllCustomers => true;
	public bool AllProducts => false;
	public bool AllSuppliers => false;
	public IList<ICard> Cards { get; } = new List<ICard>();
	public IList<ICategoryContract> CategoryContracts { get; } = new List<ICategoryContract>();
	public ManualDiscountFilter ManualDiscountFilter => ManualDiscountFilter.None;
	public decimal MaximumCombinedQuantity => 0;
	public decimal MaximumCombinedValue => 0;
	public decimal MaximumQuantity => 0;
	public decimal MaximumValue => 0;
	public decimal MinimumCombinedQuantity => 0;
	public decimal MinimumCombinedValue => 0;
	public decimal MinimumQuantity => 0;
	public decimal MinimumValue => 0;
	public IList<IProductContract> ProductContracts => new[] { Entry };
	public ThresholdValueType ThresholdValueType { get; set; }
}
record SaleLine(IProduct Product, decimal EachQuantity, ITaxCode TaxCode) : ISellPriceLine
{
	public PriceType PriceType => PriceType.System;
	public bool ProductReplaced => false;
	public decimal ProductUnit => 1;
	public decimal UnitPriceExTax => 0;
	public decimal UnitPriceIncTax => 0;
	public bool IgnoreContract => false;
}
