/*
 * One piece of work on a service call: its type (a SystemReference), date, start and end times
 * with the positions where they were taken, travel, the repair description and a comment. The
 * parts used travel with it in Parts but are stored as ServiceCallActivityPart rows.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ServiceCallActivity : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, AutoIncrement]
        public int Oid { get; set; }

        [Column("ServiceCall")]
        [DataMember(Name = "ServiceCall")]
        public int ServiceCallOid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Held in UTC; DateTime.MinValue means not yet entered.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public double StartLatitude { get; set; }

        [DataMember]
        public double StartLongitude { get; set; }

        [DataMember]
        public double EndLatitude { get; set; }

        [DataMember]
        public double EndLongitude { get; set; }

        [Column("Type")]
        [DataMember(Name = "Type")]
        public int TypeOid { get; set; }

        [DataMember]
        public string RepairedDescription { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public decimal TravelKms { get; set; }

        [DataMember]
        [Ignore]
        public List<ServiceCallActivityPart> Parts { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public ServiceCall ServiceCall { get; set; }

        [Ignore]
        public SystemReference Type { get; set; }

        #endregion

    }

}
