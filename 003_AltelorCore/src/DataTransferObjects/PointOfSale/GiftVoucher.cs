/*
 * Carries a gift voucher between workstation and server: its three-part key, issue details, expiry
 * and the value movements recorded against it. The constructor marks a new instance as not yet on
 * the server. Movements stays null until a caller assigns it.
 */
using Newtonsoft.Json;
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/GiftVoucher")]
    public class GiftVoucher : ICompositeKey
    {
        /// <summary>
        /// DataContractSerializer builds instances without running this constructor, so a key
        /// member missing from incoming data stays 0 rather than -1.
        /// </summary>
        public GiftVoucher()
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
        public string VoucherNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public int? ProductOid { get; set; }
        [DataMember]
        public DateTime ExpiryDate { get; set; }
        [DataMember]
        public bool ExpiryExtended { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        /// <summary>
        /// Null until assigned. Each movement is keyed by its own single Oid rather than a
        /// composite key.
        /// </summary>
        [DataMember]
        public List<GiftVoucherMovement> Movements { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
