/*
 * Paged order query that names the customer through CardID and WebID strings, with a free-text
 * Query, unsigned StartAt and Limit, and the sort property and direction as plain strings.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetOrders
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string CardID { get; set; }
        [DataMember]
        public string WebID { get; set; }
        [DataMember]
        public string Query { get; set; }
        [DataMember]
        public uint StartAt { get; set; }
        [DataMember]
        public uint Limit { get; set; }
        [DataMember]
        public string SortProperty { get; set; }
        [DataMember]
        public string SortDirection { get; set; }
    }
}
