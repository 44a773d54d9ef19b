/*
 * Links a product to another by ProductOid and ProductID, with an association type and
 * free-product quantities and cap as decimals. Its expiry date is not nullable, so it reads
 * DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ProductAssociation
    {
        [DataMember]
        public int ProductOid { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string AssociationType { get; set; }

        [DataMember]
        public decimal QuantityForFreeProduct { get; set; }

        [DataMember]
        public decimal QuantityOfFreeProducts { get; set; }

        [DataMember]
        public decimal FreeProductCap { get; set; }

        [DataMember]
        public DateTime ExpiryDate { get; set; }
    }
}
