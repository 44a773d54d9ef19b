/*
 * Sync message for point-of-sale data: its type, the sender's IP, the synced data as a string, the
 * ValueEx and ValueInc totals, and flags for whether to update the total and QOH.
 */
using System;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    public class SyncPosDataInternal
    {
        [DataMember]
        public SyncPosDataType DataType { get; set; }
        [DataMember]
        public String SenderIP { get; set; }
        [DataMember]
        public String DataSync { get; set; }
        [DataMember]
        public bool UpdateTotal { get; set; }
        [DataMember]
        public decimal ValueEx { get; set; }
        [DataMember]
        public decimal ValueInc { get; set; }
        [DataMember]
        public bool UpdateQOH { get; set; }
    }
}
