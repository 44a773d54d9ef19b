/*
 * This class has no DataContract attributes, so the data contract serializer implicitly includes
 * both public read/write properties.
 */
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	public class GetLoyaltyStatementResponse
	{		
		public LoyaltyStatement LoyaltyStatement { get; set; }

		public IDictionary<string, LoyaltyStatement> AllCustomerLoyaltyStatements { get; set; }
	}
}
