/*
 * One line of an open item, with the same quantity, unit and value members as InvoiceLine but no
 * SaleOrderLineNumber and no serialization attributes.
 */
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	public class OpenItemLine
	{
		public string ProductID { get; set; }

		public string ProductName { get; set; }

		public decimal UnitQuantityOrdered { get; set; }

		public decimal UnitQuantityBackOrdered { get; set; }

		public decimal UnitQuantityInvoiced { get; set; }

		public string ProductUnitCode { get; set; }

		public decimal ValueExTax { get; set; }

		public decimal ValueIncTax { get; set; }
	}
}
