/*
 * Reply with a contract's product lines plus its name and Oid; unlike the request, the Oid comes
 * back as an int.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetContractProductLinesResponse
    {
        [DataMember]
        public List<ContractLine> ProductLines { get; set; }

        [DataMember]
        public string ContractName { get; set; }

        [DataMember]
        public int ContractOid { get; set; }
    }
}
