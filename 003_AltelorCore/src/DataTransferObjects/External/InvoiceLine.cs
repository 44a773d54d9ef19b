/*
 * One invoice line with the ordered, back-ordered and invoiced quantities, the unit code, and the
 * line value both ex and inc tax.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	[Serializable]
	public class InvoiceLine
	{
		[DataMember(IsRequired = true)]
		public string ProductID { get; set; }

		[DataMember(IsRequired = true)]
		public string ProductName { get; set; }

		/// <summary>
		/// Optional quantities read 0 when omitted, which looks the same as a true zero.
		/// </summary>
		[DataMember(IsRequired = false)]
		public decimal UnitQuantityOrdered { get; set; }

		[DataMember(IsRequired = false)]
		public decimal UnitQuantityBackOrdered { get; set; }

		[DataMember(IsRequired = true)]
		public decimal UnitQuantityInvoiced { get; set; }

		[DataMember(IsRequired = true)]
		public string ProductUnitCode { get; set; }

		[DataMember(IsRequired = true)]
		public decimal ValueExTax { get; set; }

		[DataMember(IsRequired = true)]
		public decimal ValueIncTax { get; set; }

		/// <summary>
		/// A nullable int, so a line that carries no sale order line number holds null rather than
		/// 0.
		/// </summary>
		[DataMember(IsRequired = false)]
		public int? SaleOrderLineNumber { get; set; }
	}
}
