/*
 * The new reading of one machine meter taken on a service call. A NewCount of 0 means no reading
 * was entered.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ServiceCallMeterCount : IKey {

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }

        [DataMember]
        public int ServiceCall { get; set; }

        [Column("Meter")]
        [DataMember(Name = "Meter")]
        public int MeterOid { get; set; }

        [DataMember]
        public decimal NewCount { get; set; }

        [Ignore]
        public Meter Meter { get; set; }

    }

}
