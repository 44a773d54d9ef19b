/*
 * Totals loyalty points gained, used and held, and lists the LoyaltyTransaction entries behind
 * them, with no serialization attributes on any member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	public class LoyaltyStatement
	{
		public bool LoyaltyPointsEnabled { get; set; }

		public decimal PointsGained { get; set; }

		public decimal PointsUsed { get; set; }

		public decimal PointsBalance { get; set; }

		public List<LoyaltyTransaction> LoyaltyTransactions { get; set; }
	}
}
