/*
 * Internal request to run the task named by TaskName, sent with the internal request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
	[DataContract]
	public class InternalRunTask
	{
		[DataMember]
		public InternalRequestHeader InternalRequestHeader { get; set; }

		[DataMember]
		public string TaskName { get; set; }
	}
}
