/*
 * Data contract with both an internal and a regular request header plus a Query string, all
 * serialized as data members.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
    [DataContract]
    public class InternalGetData
    {
        [DataMember]
        public InternalRequestHeader InternalRequestHeader { get; set; }
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string Query { get; set; }
    }
}
