/*
 * Response holding a single GiftVoucher, which is null when the member is absent.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetGiftVoucherResponse
	{
		[DataMember]
		public GiftVoucher GiftVoucher { get; set; }
	}
}
