/*
 * Carries one open item with the same header fields as Invoice, minus CustomerOrder and
 * ReferenceNumber, plus its lines as OpenItemLine entries. Members that must be present are tagged
 * IsRequired and optional ones are not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	[Serializable]
	public class OpenItem
	{
		[DataMember(IsRequired = true)]
		public string SiteID { get; set; }

		[DataMember(IsRequired = true)]
		public string CardID { get; set; }

		[DataMember(IsRequired = true)]
		public string TransactionCode { get; set; }

		[DataMember(IsRequired = true)]
		public string ExternalCode { get; set; }

		[DataMember(IsRequired = true)]
		public uint TransactionNumber { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime Date { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime DateDue { get; set; }

		[DataMember(IsRequired = true)]
		public string CurrencyCode { get; set; }

		[DataMember(IsRequired = true)]
		public decimal Value { get; set; }

		[DataMember(IsRequired = true)]
		public decimal Balance { get; set; }

		[DataMember(IsRequired = false)]
		public string Description { get; set; }

		[DataMember(IsRequired = false)]
		public string ConsignmentNote { get; set; }

		[DataMember(IsRequired = true)]
		public decimal ValueExTax { get; set; }

		[DataMember(IsRequired = true)]
		public decimal TaxValue { get; set; }

		/// <summary>
		/// A ulong, so a missing order number reads 0 rather than null.
		/// </summary>
		[DataMember(IsRequired = false)]
		public ulong OrderNumber { get; set; }

		/// <summary>
		/// Null until a caller assigns it. OpenItemLine has no SaleOrderLineNumber and no
		/// DataMember attributes, so its lines cannot be swapped one for one with InvoiceLine
		/// lines.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<OpenItemLine> OpenItemLines { get; set; }
	}
}
