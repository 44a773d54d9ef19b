/*
 * Internal request to restart the server; it holds only the internal request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
	[DataContract]
	public class InternalRestartServer
	{
		[DataMember]
		public InternalRequestHeader InternalRequestHeader { get; set; }
	}
}
