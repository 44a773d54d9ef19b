/*
 * Data contract with a request header, a QueryBy string and a UniqueKey string, all serialized as
 * data members.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetCard
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string QueryBy { get; set; }
        [DataMember]
        public string UniqueKey { get; set; }
    }
}
