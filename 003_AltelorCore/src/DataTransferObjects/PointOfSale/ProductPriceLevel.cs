/*
 * Ties a product to a price level by their oids and carries the figures for that pairing: an
 * OverrideCalculationMethod, a fixed price including tax, a markup from cost, a sell price break
 * and an optional discount percent. Nothing here chooses between those figures; the record only
 * holds them.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;


namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Name = "ProductPriceLevel", Namespace = "http://pointofsale.example/PointOSale/Models/ProductPriceLevel")]
    public class ProductPriceLevel : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public int? PriceLevelOid { get; set; }
        [DataMember]
        public OverrideCalculationMethod OverrideCalculationMethod { get; set; }
        [DataMember]
        public decimal FixedPriceIncTax { get; set; }
        [DataMember]
        public decimal MarkupFromCost { get; set; }
        [DataMember]
        public decimal SellPriceBreak { get; set; }
        /// <summary>
        /// This is a nullable double, unlike the decimal amounts beside it, and it stays null until
        /// set.
        /// </summary>
        [DataMember]
        public double? DiscountPercent { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
