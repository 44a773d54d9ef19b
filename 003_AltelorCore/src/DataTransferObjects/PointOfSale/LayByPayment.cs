/*
 * Records one payment against a lay-by, made up of one or more tenders, within a shift and under a
 * transaction number. FinalisePayment flags the payment that completes the lay-by. PayTenders
 * starts null.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract]
    public class LayByPayment : ICompositeKey, IShiftObject
    {
        public LayByPayment()
        {
            // -1 is used to indicate this object has not been added to the server
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public TransactionType TransactionType { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Back-reference to the owning lay-by. When a payment sits inside LayBy.Payments, either
        /// leave this null or have the serializer preserve references, or the object graph loops.
        /// </summary>
        [DataMember]
        public LayBy LayBy { get; set; }
        [DataMember]
        public Shift Shift { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public List<PayTender> PayTenders { get; set; }
        [DataMember]
        public bool FinalisePayment { get; set; }
    }
}
