/*
 * Carries a purchase: its date, supplier ID, delivery and contact details, and lines. Each
 * PurchaseLine implements IBuyPriceLine with fixed values: a System price type, a product unit of
 * 1, ProductReplaced false, and EachQuantity equal to UnitQuantity. It derives its tax-exclusive
 * price from the tax-inclusive UnitPrice and TaxCode. Product, ProductSupplier and TaxCode carry
 * no DataMember attribute and are set in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.WebApp
{
	public class Purchase
	{
		/// <summary>
		/// Gets or sets the Purchase date.
		/// </summary>
		[DataMember]
		public DateTime Date { get; set; }

		/// <summary>
		/// Gets or sets the supplier ID.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string SupplierID { get; set; }

		[DataMember]
		public string ContactName { get; set; }

		[DataMember]
		public string DeliveryName { get; set; }

		[DataMember]
		public string DeliveryStreet1 { get; set; }

		[DataMember]
		public string DeliveryStreet2 { get; set; }

		[DataMember]
		public string DeliverySuburb { get; set; }

		[DataMember]
		public string DeliveryPostcode { get; set; }

		[DataMember]
		public string Phone { get; set; }

		/// <summary>
		/// Gets or sets the PurchaseLines.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<PurchaseLine> Lines { get; set; }
	}

	public class PurchaseLine : IBuyPriceLine
	{
		/// <summary>
		/// Gets or sets the product ID.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string ProductID { get; set; }

		/// <summary>
		/// Gets or sets the quantity in units.
		/// </summary>
		[DataMember(IsRequired = true)]
		public decimal UnitQuantity { get; set; }

		/// <summary>
		/// Gets the quantity in individual components.
		/// </summary>
		public decimal EachQuantity => UnitQuantity;

		/// <summary>
		/// Gets or sets the unit price (i.e. represents either the individual item or the Case).
		/// </summary>
		[DataMember(IsRequired = false)]
		public decimal? UnitPrice { get; set; }

		public Enumerations.PriceType PriceType => Enumerations.PriceType.System;

		public IProduct Product { get; set; }

		public IProductSupplier ProductSupplier { get; set; }

		/// <summary>
		/// Gets a value indicating whether product replaced - when true, you need to reload.
		/// </summary>
		public bool ProductReplaced => false;

		/// <summary>
		/// Gets the "UNIT" (e.g. units in a case or each in a single item).
		/// </summary>
		public decimal ProductUnit => 1;

		/// <summary>
		/// Gets or sets the tax code matching UnitPrice.
		/// </summary>
		public ITaxCode TaxCode { get; set; }

		/// <summary>
		/// Takes the tax back out of an inclusive price. With UnitPrice 110 and a tax value of 10,
		/// 110 × 10 / 110 = 10, so the result is 100. A null TaxCode gives zero tax, so the
		/// exclusive price equals the inclusive one. A null UnitPrice gives 0.
		/// </summary>
		decimal IBuyPriceLine.UnitPriceExTax =>
			(UnitPrice - (((UnitPrice * TaxCode?.Value) / (100 + TaxCode?.Value)) ?? 0)) ?? 0;

		decimal IBuyPriceLine.UnitPriceIncTax => UnitPrice ?? 0;
	}
}
