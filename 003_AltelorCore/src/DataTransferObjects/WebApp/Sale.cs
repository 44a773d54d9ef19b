/*
 * Carries a sale: its date, customer ID and order reference, contact and delivery details, email,
 * lines and tenders. Each SaleLine implements ISellPriceLine with fixed values: a System price
 * type, a product unit of 1, ProductReplaced and IgnoreContract both false, and EachQuantity equal
 * to UnitQuantity. It derives its tax-exclusive price from the tax-inclusive UnitPrice and
 * TaxCode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.WebApp
{
	public class Sale
	{
		/// <summary>
		/// Gets or sets the sale date.
		/// </summary>
		[DataMember]
		public DateTime Date { get; set; }

		[DataMember(IsRequired = true)]
		public string CustomerID { get; set; }

		[DataMember]
		public string CustomerOrder { get; set; }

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

		[DataMember]
		public string EmailAddress { get; set; }

		/// <summary>
		/// Gets or sets the SalesLines.
		/// </summary>
		[DataMember(IsRequired = true)]
		public List<SaleLine> Lines { get; set; }

		[DataMember(IsRequired = true)]
		public List<SaleTender> Tenders { get; set; }
	}

	public class SaleLine : ISellPriceLine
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

		/// <summary>
		/// The price type is System for every line, whatever UnitPrice holds.
		/// </summary>
		public Enumerations.PriceType PriceType => Enumerations.PriceType.System;

		public IProduct Product { get; set; }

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
		/// Uses the same formula as PurchaseLine. A UnitPrice of 55 with a tax value of 10 gives 55
		/// − 5 = 50. A null TaxCode leaves the price unchanged, and a null UnitPrice gives 0.
		/// </summary>
		decimal ISellPriceLine.UnitPriceExTax =>
			(UnitPrice - (((UnitPrice * TaxCode?.Value) / (100 + TaxCode?.Value)) ?? 0)) ?? 0;

		decimal ISellPriceLine.UnitPriceIncTax => UnitPrice ?? 0;

		public bool IgnoreContract => false;
	}
}
