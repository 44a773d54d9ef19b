/*
 * One line of a stock transfer out: product, unit, location and the quantities to transfer, with
 * the quantities scanned, entered by hand and picked on the device, which stay null until recorded.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    /// <summary>
    /// Stored as a local SQLite row and sent as a data contract. The four Ignore properties at the
    /// end are neither stored nor sent, so only the Oid columns link a line to its header, product,
    /// unit and location.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class StockTransferOutLine : IKey {

        #region Column Properties

        /// <summary>
        /// The key is not AutoIncrement, so the Oid set on the object is the one stored, and
        /// inserting a second line with the same Oid fails.
        /// </summary>
        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        /// <summary>
        /// Both the column and the contract field are named StockTransferOut, so the Oid suffix
        /// exists only in C#. The StockTransferOut object below is Ignore, so the two names never
        /// clash in the table.
        /// </summary>
        [Column("StockTransferOut")]
        [DataMember(Name = "StockTransferOut")]
        public int StockTransferOutOid { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [Column("Product")]
        [DataMember(Name = "Product")]
        public int ProductOid { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [Column("ProductUnit")]
        [DataMember(Name = "ProductUnit")]
        public int ProductUnitOid { get; set; }

        [Column("Location")]
        [DataMember(Name = "Location")]
        public int LocationOid { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }

        [DataMember]
        public decimal UnitQuantity { get; set; }

        [DataMember]
        public decimal EachQuantity { get; set; }

        [DataMember]
        public decimal? EachQuantityScanned { get; set; }

        [DataMember]
        public decimal? ManualEachQuantityScanned { get; set; }

        [DataMember]
        public decimal? EachQuantityPicked { get; set; }

        [DataMember]
        public decimal CostExTax { get; set; }

        #endregion

        #region Extended Properties

        /// <summary>
        /// Not stored or sent, so it stays null until other code loads it using
        /// StockTransferOutOid.
        /// </summary>
        [Ignore]
        public StockTransferOut StockTransferOut { get; set; }

        [Ignore]
        public Product Product { get; set; }

        [Ignore]
        public ProductUnit ProductUnit { get; set; }

        [Ignore]
        public Location Location { get; set; }

        #endregion

    }

}
