/*
 * Holds one reason and amount within a pay-in or pay-out, carrying its own composite key.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// No constructor runs here either, so all three keys start at 0 rather than -1.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/PayinPayoutLine")]
    public class PayinPayoutLine : ICompositeKey
    {
        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }

        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public decimal Value { get; set; }
    }
}
