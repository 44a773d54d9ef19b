/*
 * One price level for a product, with fixed unit prices ex and inc tax, a price break and an
 * IsDefault flag; the type does not check that flag against other levels.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ProductPriceLevel
    {
        [DataMember]
        public string PriceLevelCode { get; set; }

        [DataMember]
        public decimal FixedUnitPriceExTax { get; set; }

        [DataMember]
        public decimal FixedUnitPriceIncTax { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public decimal SellPriceBreak { get; set; }
    }
}
