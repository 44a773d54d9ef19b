/*
 * Carries one invoice header with site, card, transaction identifiers, dates, currency, totals and
 * optional order references, plus its lines as InvoiceLine entries. Its header members match
 * OpenItem's one for one, with CustomerOrder and ReferenceNumber added, so a change to the shared
 * fields in one type should be checked against the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	[Serializable]
	public class Invoice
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
		/// A ulong marked optional, so when no order number is given it reads 0 rather than null.
		/// </summary>
		[DataMember(IsRequired = false)]
		public ulong OrderNumber { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerOrder { get; set; }

        [DataMember(IsRequired = false)]
        public string ReferenceNumber { get; set; }

		/// <summary>
		/// Optional, and the class never creates it, so an invoice sent with only a header has null
		/// lines rather than an empty list.
		/// </summary>
		[DataMember(IsRequired = false)]
		public List<InvoiceLine> InvoiceLines { get; set; }
	}
}
