/*
 * Holds one priced product line, with its quantity, unit price and discount percent, as DataMember
 * properties.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp
{
	public class PriceLine
	{
		/// <summary>
		/// Gets or sets the product ID.
		/// </summary>
		[DataMember]
		public string ProductID { get; set; }

		[DataMember]
		public decimal Quantity { get; set; }

		[DataMember]
		public decimal UnitPrice { get; set; }

		[DataMember]
		public decimal DiscountPercent { get; set; }
	}
}
