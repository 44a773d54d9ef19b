/*
 * Paged, sorted search for service orders, narrowed by a card ID, a web ID and a free-text query.
 * StartAt and Limit are unsigned, and IncludeServiceCalls asks for each order's service calls as
 * well.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetServiceOrders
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

        [DataMember]
        public bool IncludeServiceCalls { get; set; }
    }
}
