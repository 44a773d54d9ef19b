/*
 * Internal request to flush the cache; it holds only the internal request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
	[DataContract]
	public class InternalFlushCache
	{
		[DataMember]
		public InternalRequestHeader InternalRequestHeader { get; set; }
	}
}
