/*
 * Paged, sorted card search with a free-text Query, unsigned StartAt and Limit, and the sort
 * property and direction passed as plain strings.
 */
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetCards
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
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
