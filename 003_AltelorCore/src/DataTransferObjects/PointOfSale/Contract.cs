/*
 * Defines a pricing contract. It holds a name and a start and end date, which customers,
 * suppliers, cards, sites and products it covers, and an overall ContractPriceType and value. It
 * also carries per-line and combined quantity and value thresholds, lists of CategoryContract and
 * ProductContract rules, and manual discount settings.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Contract"), Serializable]
    public class Contract : IKeyObject
    {
        #region Properties

        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string Name { get; set; } = default;

        /// <summary>
        /// StartDate and EndDate default to DateTime.MinValue when unset, and nothing here enforces
        /// an order between them.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; } = default;

        [DataMember]
        public DateTime EndDate { get; set; } = default;

        /// <summary>
        /// AllCustomers, AllSuppliers, AllSites and AllProducts are booleans that default to false,
        /// while Cards and Sites default to null. Both the flags and the lists are sent exactly as
        /// the sender set them.
        /// </summary>
        [DataMember]
        public bool AllCustomers { get; set; } = default;

        [DataMember]
        public bool AllSuppliers { get; set; } = default;

        [DataMember]
        public CardType CardType { get; set; } = default;

        [DataMember]
        public List<Card> Cards { get; set; } = default;

        [DataMember]
        public bool AllSites { get; set; } = default;

        [DataMember]
        public Region Region { get; set; } = default;

        [DataMember]
        public List<Site> Sites { get; set; } = default;

        [DataMember]
        public bool AllProducts { get; set; } = default;

        [DataMember]
        public ContractPriceType ContractPriceType { get; set; }

        [DataMember]
        public decimal Value { get; set; } = default;


        /// <summary>
        /// The per-line thresholds default to 0 when unset or omitted from the payload.
        /// </summary>
        [DataMember]
        public decimal MinimumQuantity { get; set; } = default;

        [DataMember]
        public decimal MaximumQuantity { get; set; } = default;

        [DataMember]
        public decimal MinimumValue { get; set; } = default;

        [DataMember]
        public decimal MaximumValue { get; set; } = default;



        /// <summary>
        /// The combined thresholds are members separate from the per-line ones above, each
        /// defaulting to 0, and ThresholdValueType travels alongside them.
        /// </summary>
        [DataMember]
        public decimal MinimumCombinedQuantity { get; set; } = default;

        [DataMember]
        public decimal MinimumCombinedValue { get; set; } = default;

        [DataMember]
        public decimal MaximumCombinedQuantity { get; set; } = default;

        [DataMember]
        public decimal MaximumCombinedValue { get; set; } = default;

        [DataMember]
        public ThresholdValueType ThresholdValueType { get; set; } = default;

        /// <summary>
        /// Both rule lists use = default, so a new contract holds null lists rather than empty
        /// ones, and callers adding rules must create each list first.
        /// </summary>
        [DataMember]
        public List<CategoryContract> CategoryContracts { get; set; } = default;

        [DataMember]
        public List<ProductContract> ProductContracts { get; set; } = default;

        [DataMember]
        public bool AllowManualDiscount { get; set; } = default;

        [DataMember]
        public bool IsDeleted { get; set; } = default;

        [DataMember]
        public ManualDiscountFilter ManualDiscountFilter { get; set; } = default;

        #endregion
    }
}
