/*
 * One wanted item in a gift registry, with the required and supplied quantities as independent
 * decimals; no check here ties QuantitySupplied to QuantityRequired.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class GiftRegistryLine
    {
        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public decimal QuantityRequired { get; set; }

        [DataMember]
        public decimal QuantitySupplied { get; set; }
    }
}
