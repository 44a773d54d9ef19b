/*
 * Same shape as the create request: the common RequestHeader plus one GiftRegistry.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class UpdateGiftRegistry
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }

		[DataMember]
		public GiftRegistry GiftRegistry { get; set; }
	}
}
