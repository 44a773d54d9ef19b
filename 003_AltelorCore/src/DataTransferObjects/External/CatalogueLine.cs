/*
 * Carries one catalogue entry as a flat record of identity, units, cost and list prices, bulk
 * price tiers, catalogue placement and bonus data, with every member an auto-property and no
 * logic. Each member has a DataMember attribute with an Order running from 1 to 43 without gaps
 * and an IsRequired flag, so a new member belongs at the end with the next Order. Value-type
 * members can never hold null, so any field left unset reads as its default: 0 for numbers, false
 * for flags, DateTime.MinValue for dates and the null character for chars.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class CatalogueLine
    {
        /// <summary>
        /// The empty constructor sets nothing, so every string starts null and every value type at
        /// its default, and a partly filled line still has all 43 members.
        /// </summary>
        public CatalogueLine() { }

        [DataMember(IsRequired = true, Order = 1)]
        public int Oid { get; set; }

        [DataMember(IsRequired = true, Order = 2)]
        public string EzCode { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public string ProductID { get; set; }

        [DataMember(IsRequired = true, Order = 4)]
        public bool NewProduct { get; set; }

        [DataMember(IsRequired = false, Order = 5)]
        public string PreviousProductID { get; set; }

        [DataMember(IsRequired = true, Order = 6)]
        public string ProductName { get; set; }

        [DataMember(IsRequired = false, Order = 7)]
        public string Barcode { get; set; }

        [DataMember(IsRequired = true, Order = 8)]
        public string ProductGroup { get; set; }

        [DataMember(IsRequired = true, Order = 9)]
        public string Department { get; set; }

        [DataMember(IsRequired = true, Order = 10)]
        public string BuyUnit { get; set; }

        /// <summary>
        /// Unsigned, so a buy-unit quantity can never be negative, and 0 is also what an unset
        /// value reads as.
        /// </summary>
        [DataMember(IsRequired = true, Order = 11)]
        public uint BuyUnitQuantity { get; set; }

        [DataMember(IsRequired = true, Order = 12)]
        public string SellUnit { get; set; }

        /// <summary>
        /// A decimal rather than a uint like BuyUnitQuantity, so a minimum order quantity can be
        /// fractional.
        /// </summary>
        [DataMember(IsRequired = false, Order = 13)]
        public decimal MinimumOrderQuantity { get; set; }

        [DataMember(IsRequired = false, Order = 14)]
        public string SupplierCardID { get; set; }

        [DataMember(IsRequired = false, Order = 15)]
        public string SupplierProductID { get; set; }

        [DataMember(IsRequired = false, Order = 16)]
        public string ManufacturerProductID { get; set; }

        [DataMember(IsRequired = true, Order = 17)]
        public decimal CostExTax { get; set; }

        [DataMember(IsRequired = false, Order = 18)]
        public decimal PreviousListPrice { get; set; }

        [DataMember(IsRequired = true, Order = 19)]
        public decimal ListPrice { get; set; }

        /// <summary>
        /// Three break and price pairs follow. A line with no bulk pricing carries 0 in all six,
        /// which is the same as a break of 0, so an absent tier and a zero tier look alike.
        /// </summary>
        [DataMember(IsRequired = false, Order = 20)]
        public decimal BulkPriceBreak1 { get; set; }

        [DataMember(IsRequired = false, Order = 21)]
        public decimal BulkPrice1 { get; set; }

        [DataMember(IsRequired = false, Order = 22)]
        public decimal BulkPriceBreak2 { get; set; }

        [DataMember(IsRequired = false, Order = 23)]
        public decimal BulkPrice2 { get; set; }

        [DataMember(IsRequired = false, Order = 24)]
        public decimal BulkPriceBreak3 { get; set; }

        [DataMember(IsRequired = false, Order = 25)]
        public decimal BulkPrice3 { get; set; }

        [DataMember(IsRequired = true, Order = 26)]
        public decimal GovernmentPrice { get; set; }

        [DataMember(IsRequired = false, Order = 27)]
        public string ImageName { get; set; }

        [DataMember(IsRequired = false, Order = 28)]
        public string Description { get; set; }

        /// <summary>
        /// Not nullable, so a line with no start or end date carries DateTime.MinValue in that date
        /// rather than null, and that unset date compares earlier than any real one.
        /// </summary>
        [DataMember(IsRequired = false, Order = 29)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = false, Order = 30)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The six category levels are separate strings, so any deeper level that is not used stays
        /// null.
        /// </summary>
        [DataMember(IsRequired = false, Order = 31)]
        public string CategoryLevel1 { get; set; }

        [DataMember(IsRequired = false, Order = 32)]
        public string CategoryLevel2 { get; set; }

        [DataMember(IsRequired = false, Order = 33)]
        public string CategoryLevel3 { get; set; }

        [DataMember(IsRequired = false, Order = 34)]
        public string CategoryLevel4 { get; set; }

        [DataMember(IsRequired = false, Order = 35)]
        public string CategoryLevel5 { get; set; }

        [DataMember(IsRequired = false, Order = 36)]
        public string CategoryLevel6 { get; set; }

        [DataMember(IsRequired = true, Order = 37)]
        public bool GstApplies { get; set; }

        [DataMember(IsRequired = false, Order = 38)]
        public uint CataloguePage { get; set; }

        /// <summary>
        /// A char that reads as the null character when no reference is given, and Ranking below
        /// behaves the same way.
        /// </summary>
        [DataMember(IsRequired = false, Order = 39)]
        public char CatalogueReference { get; set; }

        [DataMember(IsRequired = false, Order = 40)]
        public uint CatalogueItem { get; set; }

        [DataMember(IsRequired = false, Order = 41)]
        public char Ranking { get; set; }

        /// <summary>
        /// Marked IsRequired, yet as a string it can still hold null, and the qualifying quantity
        /// below is a uint that reads 0 when left unset.
        /// </summary>
        [DataMember(IsRequired = true, Order = 42)]
        public string BonusItemEzCode { get; set; }

        [DataMember(IsRequired = false, Order = 43)]
        public uint BonusItemBuyToQualify { get; set; }
    }
}
