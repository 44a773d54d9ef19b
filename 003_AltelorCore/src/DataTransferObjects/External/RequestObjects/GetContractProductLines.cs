/*
 * Paged, sorted query for a contract's product lines, with the contract Oid sent as a string.
 * StartAt and Limit are unsigned, the sort field and direction are free strings, and two flags
 * request price calculation and tax-exclusive prices.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class GetContractProductLines
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public string ContractOid { get; set; }

        [DataMember]
        public string SortProperty { get; set; }

        [DataMember]
        public string SortDirection { get; set; }

        [DataMember]
        public bool CalculatePrices { get; set; }

        [DataMember]
        public bool CalculatePricesExTax { get; set; }

        [DataMember]
        public uint StartAt { get; set; }

        [DataMember]
        public uint Limit { get; set; }
    }
}
