/*
 * Records goods received at a site against a purchase order, with a reference number, operator,
 * note, the shift it was taken in and its receipt lines. It implements IShiftObject, as Shift and
 * Sale do, and unlike most records here it has no IsDeleted member.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/PurchaseReceipt")]

    public class PurchaseReceipt : IShiftObject, ICompositeKey
    {
        public PurchaseReceipt()
        {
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
        public string ReferenceNumber { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        /// <summary>
        /// The contract has no IsReference, so the serializer writes the whole order, lines
        /// included, inside each receipt.
        /// </summary>
        [DataMember]
        public PurchaseOrder PurchaseOrder { get; set; }
        [DataMember]
        public Note Note { get; set; }
        [DataMember]
        public Shift Shift { get; set; }
        [DataMember]
        public List<PurchaseReceiptLine> Lines { get; set; }
    }
}
