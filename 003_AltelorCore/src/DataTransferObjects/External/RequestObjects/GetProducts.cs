/*
 * Paged, sorted product search with a free-text Query and two flags, one for including non-web
 * products and one for including images. StartAt and Limit are unsigned, so they cannot be
 * negative.
 */
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetProducts
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public string Query { get; set; }
        
        [DataMember]
        public bool IncludeNonWebProducts { get; set; }

        [DataMember]
        public bool IncludeImages { get; set; }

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
