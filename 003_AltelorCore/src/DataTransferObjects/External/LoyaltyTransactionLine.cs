/*
 * One product's share of a loyalty transaction: its values ex and inc tax, and the points it
 * gained and used.
 */
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	public class LoyaltyTransactionLine
	{
		public string ProductID { get; set; }

		public string ProductName { get; set; }

		public decimal ValueExTax { get; set; }

		public decimal ValueIncTax { get; set; }

		public decimal PointsGained { get; set; }

		public decimal PointsUsed { get; set; }
	}
}
