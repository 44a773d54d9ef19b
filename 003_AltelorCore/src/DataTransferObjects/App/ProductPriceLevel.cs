/*
 * Holds one product's prices at one price level, keyed by the product and a level code that SQLite
 * compares without regard to letter case. Each row carries fixed and calculated unit prices, each
 * both including and excluding tax, plus markup and gross profit.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
{
    [Serializable()]
    [DataContract]
    public class ProductPriceLevel : IKey
    {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        /// <summary>
        /// The index speeds fetching all price levels of one product. The column and wire name drop
        /// the Oid suffix.
        /// </summary>
        [Column("Product")]
        [DataMember(Name="Product")]
        [Indexed]
        public int ProductOid { get; set; }

        [DataMember]
        [Collation("NOCASE")]
        public string PriceLevelCode { get; set; }

        [DataMember]
        public decimal FixedUnitPriceIncTax { get; set; }

        [DataMember]
        public decimal FixedUnitPriceExTax { get; set; }

        [DataMember]
        public decimal CalculatedUnitPriceIncTax { get; set; }

        [DataMember]
        public decimal CalculatedUnitPriceExTax { get; set; }

        [DataMember]
        public decimal Markup { get; set; }

        [DataMember]
        public decimal GrossProfit { get; set; }

        [DataMember]
        public uint PriceLevelIndex { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Product Product { get; set; }

        #endregion


    }

}
