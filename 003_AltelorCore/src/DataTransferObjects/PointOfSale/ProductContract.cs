/*
 * Describes a contract price for a product: a price type and value, bounded by quantity and value
 * ranges, and optionally limited to one price level.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/ProductContract")]
    public class ProductContract : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        /// <summary>
        /// ProductOid and PriceLevelOid are nullable, so either can be left unset.
        /// </summary>
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public ContractPriceType ContractPriceType { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public decimal MinimumQuantity { get; set; }
        [DataMember]
        public decimal MaximumQuantity { get; set; }
        [DataMember]
        public decimal MinimumValue { get; set; }
        [DataMember]
        public decimal MaximumValue { get; set; }
        [DataMember]
        public int? PriceLevelOid { get; set; }
        /// <summary>
        /// Deletion is a flag, so removed contracts are still sent with IsDeleted true.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
