/*
 * A trading site with its id and name, whether it trades, and the stocktake and clear-stock modes
 * that govern counts started on the device.
 */
using System;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class Site : IKey {

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public string SiteID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsNonTrading { get; set; }

        [DataMember]
        public StocktakeMode StocktakeMode { get; set; }

        [DataMember]
        public ClearStockMode ClearStockMode { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

    }

}
