/*
 * Request looking up one gift voucher by its voucher number, held as a string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetGiftVoucher
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }
		[DataMember]
		public string VoucherNumber { get; set; }
	}
}
