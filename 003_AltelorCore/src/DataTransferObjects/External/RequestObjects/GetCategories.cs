/*
 * Two request types of identical shape, GetCategories and GetWebCategories, each pairing the
 * common RequestHeader with a free-text Query and no paging or sort fields.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetCategories
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string Query { get; set; }
    }

    [DataContract]
    public class GetWebCategories
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string Query { get; set; }
    }
}
