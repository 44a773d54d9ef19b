/*
 * Response listing Invoice objects with an unsigned InvoiceCount that is set independently of the
 * list's length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetInvoicesResponse
	{
		[DataMember]
		public uint InvoiceCount { get; set; }

		[DataMember]
		public List<Invoice> Invoices { get; set; }
	}
}
