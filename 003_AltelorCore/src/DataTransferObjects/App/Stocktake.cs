/*
 * A stocktake count made on the device: date, reference number, status and clear-stock mode. A
 * new count has Oid -1 until the local database assigns one. Its lines travel with it in Lines
 * but are stored as StocktakeLine rows pointing back through Stocktake.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class Stocktake : IKey {

        public Stocktake() {
            Oid = -1;
        }

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public StocktakeStatus Status { get; set; }

        [DataMember]
        public ClearStockMode ClearStockMode { get; set; }

        [DataMember]
        [Ignore]
        public List<StocktakeLine> Lines { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

    }

}
