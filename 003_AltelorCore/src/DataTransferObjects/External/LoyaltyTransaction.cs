/*
 * One transaction in a loyalty statement, with its identifiers, date, values ex and inc tax,
 * points gained and used, and its per-product lines, as a plain class without serialization
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	public class LoyaltyTransaction
	{
		public string SiteID { get; set; }

		public string TransactionCode { get; set; }

		public string ExternalCode { get; set; }

		public uint TransactionNumber { get; set; }

		public DateTime Date { get; set; }

		public decimal ValueExTax{ get; set; }

		public decimal ValueIncTax { get; set; }

		public decimal PointsGained { get; set; }

		public decimal PointsUsed { get; set; }

		public List<LoyaltyTransactionLine> LoyaltyTransactionLines { get; set; }
	}
}
