/*
 * Holds a till shift: start, end and cash count dates, per-tender lines, per-transaction details,
 * an active flag and a shift number. It is sealed and implements IShiftObject itself, so like Sale
 * and PurchaseReceipt it can be handled as an IShiftObject.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Shift")]
    public sealed class Shift : IShiftObject, ICompositeKey
    {
        public Shift()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }
        /// <summary>
        /// This is an explicit interface member, and a Shift's shift is always itself.
        /// </summary>
        Shift IShiftObject.Shift
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Always returns an empty string. It has no DataMember, so it is never serialized.
        /// </summary>
        public string ReferenceNumber
        {
            get
            {
                return string.Empty;
            }
        }
        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// EndDate and CashCountDate are nullable and stay null until set, while StartDate always
        /// holds a value.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? CashCountDate { get; set; }
        [DataMember]
        public List<ShiftLine> Lines { get; set; }
        [DataMember]
        public List<ShiftDetail> Details { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public uint ShiftNumber { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
