/*
 * A part used, or back-ordered, on a service call activity: the product and unit, or only a
 * scanned barcode when the product is unknown, with quantities, serial number and notes.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ServiceCallActivityPart : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }

        [DataMember]
        public int ServiceCallActivity { get; set; }

        [Column("Product")]
        [DataMember(Name = "Product")]
        public int ProductOid { get; set; }

        [Column("ProductUnit")]
        [DataMember(Name = "ProductUnit")]
        public int ProductUnitOid { get; set; }

        [DataMember]
        public decimal UnitQuantityUsed { get; set; }

        [DataMember]
        public decimal BackOrderQuantity { get; set; }

        [DataMember]
        public string Barcode { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string Notes { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Product Product { get; set; }

        [Ignore]
        public ProductUnit ProductUnit { get; set; }

        #endregion

    }

}
