/*
 * Internal request to execute one queue item, picked out by its int Oid, with the internal header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
    [DataContract]
    public class InternalExecuteQueueItem
    {
        [DataMember]
        public InternalRequestHeader InternalRequestHeader { get; set; }

        [DataMember]
        public int Oid { get; set; }
    }
}
