/*
 * Gives one contract price rule for a Category. It holds a ContractPriceType and value, minimum
 * and maximum bounds for quantity and value, and a deleted flag; Contract keeps a list of these
 * rules.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/CategoryContract"), Serializable]
    public class CategoryContract : IKeyObject
    {
        #region Properties

        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public Category Category { get; set; }

        [DataMember]
        public ContractPriceType ContractPriceType { get; set; }

        [DataMember]
        public decimal Value { get; set; } = default;


        /// <summary>
        /// All four bounds default to 0 when unset or absent from the payload, and each is stored
        /// independently of the others.
        /// </summary>
        [DataMember]
        public decimal MinimumQuantity { get; set; } = default;

        [DataMember]
        public decimal MaximumQuantity { get; set; } = default;

        [DataMember]
        public decimal MinimumValue { get; set; } = default;

        [DataMember]
        public decimal MaximumValue { get; set; } = default;



        [DataMember]
        public bool IsDeleted { get; set; } = default;

        #endregion
    }
}
