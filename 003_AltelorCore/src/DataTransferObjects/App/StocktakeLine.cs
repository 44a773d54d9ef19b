/*
 * One count of a stocktake: the product, the location and the quantity counted there. A new line
 * has Oid -1 until the local database assigns one.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class StocktakeLine : IKey {

        public StocktakeLine() {
            Oid = -1;
        }

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }

        [DataMember]
        public int Stocktake { get; set; }

        [DataMember]
        public int Product { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [Column("Location")]
        [DataMember(Name = "Location")]
        public int LocationOid { get; set; }

        [DataMember]
        public decimal QuantityCounted { get; set; }

        [Ignore]
        public Location Location { get; set; }

    }

}
