/*
 * Records cash moved into or out of the till outside a sale, within a shift. Direction gives which
 * way the cash moved, and Lines holds the amounts with their reasons.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// No constructor sets the keys, so unlike most composite-key records here a new instance
    /// starts with 0 in all three keys rather than -1.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/PayinPayout")]
    public class PayinPayout : IShiftObject, ICompositeKey
    {
        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }

        [DataMember]
        public PayinPayoutDirection Direction { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public int? TenderOid { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public Shift Shift { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public List<PayinPayoutLine> Lines { get; set; }


    }
}
