/*
 * Response listing back-order lines alongside a separate unsigned line count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetBackOrderLinesResponse
	{
		/// <summary>
		/// LineCount is set on its own, and nothing here keeps it equal to the list's length.
		/// </summary>
		[DataMember]
		public uint LineCount { get; set; }

		[DataMember]
		public List<SaleBackOrderLine> SaleBackOrderLines { get; set; }
	}
}
