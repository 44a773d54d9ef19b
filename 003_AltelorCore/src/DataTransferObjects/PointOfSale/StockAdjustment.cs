/*
 * Carries a stock adjustment: reference and transaction number, date, notes, operator id and name,
 * a deleted flag, its lines and a status. The constructor sets the three local ids to -1 and the
 * status to Open.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/StockAdjustment")]
    public class StockAdjustment : ICompositeKey
    {
        public StockAdjustment()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
            // DataContractSerializer skips this constructor when it reads a record. A received
            // adjustment therefore gets its status from the payload, or the enum's default value
            // if the member is missing, rather than Open.
            Status = TransactionStatus.Open;
        }
        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public string OperatorName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public List<StockAdjustmentLine> Lines { get; set; }
        [DataMember]
        public TransactionStatus Status { get; set; }
    }
}
