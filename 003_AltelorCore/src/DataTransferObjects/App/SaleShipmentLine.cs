/*
 * One line of a sale shipment: product, unit, location and quantity shipped, with the quantities
 * scanned, entered by hand and picked on the device. Those three stay null until the picker
 * records them, so a null EachQuantityPicked marks a line still to be picked.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class SaleShipmentLine : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [Column("SaleShipment")]
        [DataMember(Name = "SaleShipment")]
        public int SaleShipmentOid { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [Column("Product")]
        [DataMember(Name = "Product")]
        public int ProductOid { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [Column("ProductUnit")]
        [DataMember(Name = "ProductUnit")]
        public int ProductUnitOid { get; set; }

        [Column("Location")]
        [DataMember(Name = "Location")]
        public int LocationOid { get; set; }

        [DataMember]
        public decimal UnitQuantityShipped { get; set; }

        [DataMember]
        public decimal EachQuantityShipped { get; set; }

        [DataMember]
        public decimal? EachQuantityScanned { get; set; }

        [DataMember]
        public decimal? ManualEachQuantityScanned { get; set; }

        [DataMember]
        public decimal? EachQuantityPicked { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public string BundleLine { get; set; }

        [DataMember]
        public decimal TaxValueShipped { get; set; }

        [DataMember]
        public decimal ValueIncTaxShipped { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public SaleShipment SaleShipment { get; set; }

        [Ignore]
        public Product Product { get; set; }

        [Ignore]
        public ProductUnit ProductUnit { get; set; }

        [Ignore]
        public Location Location { get; set; }

        #endregion

    }

}
