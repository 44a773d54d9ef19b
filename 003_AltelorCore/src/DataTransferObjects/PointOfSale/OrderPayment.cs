/*
 * Records one payment against a customer order, split across one or more tenders, within a shift
 * and under a transaction number. FinalPayment marks the payment that completes the order.
 * PayTenders starts null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Altelor.Core.Interface;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract]
    public class OrderPayment : ICompositeKey, IShiftObject
    {
        public OrderPayment()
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
        /// <summary>
        /// An enum here, whereas Order carries its transaction type as a string.
        /// </summary>
        [DataMember]
        public TransactionType TransactionType { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Back-reference to the owning order. Inside Order.Payments, leave it null unless
        /// references are preserved, or the object graph loops.
        /// </summary>
        [DataMember]
        public Order Order { get; set; }
        [DataMember]
        public Shift Shift { get; set; }
        [DataMember]
        public bool FinalPayment { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public List<PayTender> PayTenders { get; set; }
    }
}
