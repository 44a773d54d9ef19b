/*
 * Request pairing the common RequestHeader with a free-text Query, without paging or sort fields.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetGiftRegistries
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }
		[DataMember]
		public string Query { get; set; }
	}
}
