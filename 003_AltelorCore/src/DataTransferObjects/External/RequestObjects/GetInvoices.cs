/*
 * Paged invoice query with the same members as the customer transaction query: CardID and WebID
 * strings, flags for current-contact filtering and transaction details, a free-text Query, string
 * sort fields, and unsigned StartAt and Limit.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetInvoices
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string CardID { get; set; }
        [DataMember]
        public string WebID { get; set; }
        [DataMember]
        public bool FilterToCurrentContact { get; set; }
        [DataMember]
        public bool IncludeTransactionDetails { get; set; }
        [DataMember]
        public string Query { get; set; }
        [DataMember]
        public string SortProperty { get; set; }
        [DataMember]
        public string SortDirection { get; set; }
        [DataMember]
        public uint StartAt { get; set; }
        [DataMember]
        public uint Limit { get; set; }
	}
}
