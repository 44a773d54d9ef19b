/*
 * Internal request to execute the queue for the given Group string, sent with an internal request
 * header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
	[DataContract]
	public class InternalExecuteQueue
	{
		[DataMember]
		public InternalRequestHeader InternalRequestHeader { get; set; }

        [DataMember]
        public string Group { get; set; }
	}
}
