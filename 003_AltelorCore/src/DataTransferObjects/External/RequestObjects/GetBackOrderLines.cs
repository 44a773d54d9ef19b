/*
 * Paged query for back-order lines that names the customer through CardID and WebID strings and
 * pages with unsigned StartAt and Limit, so neither can be negative.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetBackOrderLines
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public string CardID { get; set; }
        [DataMember]
        public string WebID { get; set; }
        [DataMember]
        public uint StartAt { get; set; }
        [DataMember]
        public uint Limit { get; set; }
        /// <summary>
        /// The sort property and direction are free strings, and this class does not check them.
        /// </summary>
        [DataMember]
        public string SortProperty { get; set; }
        [DataMember]
        public string SortDirection { get; set; }
    }
}
