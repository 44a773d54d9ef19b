/*
 * Paged, sorted search for gift vouchers by a free-text query, with unsigned StartAt and Limit.
 * IncludeHistory and NewEGiftCardGenerated are boolean flags sent with the search.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetGiftVouchers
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

        [DataMember]
        public bool IncludeHistory { get; set; }

        [DataMember]
        public bool NewEGiftCardGenerated { get; set; }
    }
}
