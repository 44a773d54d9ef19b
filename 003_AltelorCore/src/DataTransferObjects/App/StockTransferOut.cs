/*
 * Heads a stock transfer out to another site, to be picked on the device: number, date, status,
 * picking status, priority, destination site and picker. Its lines travel with it in Lines but
 * are stored as StockTransferOutLine rows pointing back through StockTransferOutOid.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class StockTransferOut : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public TransactionStatus Status { get; set; }

        [DataMember]
        public PickingStatus PickingStatus { get; set; }

        [DataMember]
        public PriorityType PriorityType { get; set; }

        [Column("ToSite")]
        [DataMember(Name="ToSite")]
        public int ToSiteOid { get; set; }

        [Column("Picker")]
        [DataMember(Name="Picker")]
        public int? PickerOid { get; set; }

        [DataMember]
        [Ignore]
        public List<StockTransferOutLine> Lines { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Site ToSite { get; set; }

        #endregion

    }

}
