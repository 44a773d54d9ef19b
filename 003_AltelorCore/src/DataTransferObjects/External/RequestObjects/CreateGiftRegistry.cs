/*
 * Request pairing the common RequestHeader with one GiftRegistry, the same shape as the update
 * request.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class CreateGiftRegistry
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }

		[DataMember]
		public GiftRegistry GiftRegistry { get; set; }
	}
}
