/*
 * Describes a selectable pay-in or pay-out reason with its tax code, keyed by a single Oid.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/PayinPayoutType")]
    public class PayinPayoutType
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public TaxCode TaxCode { get; set; }
        /// <summary>
        /// Archived types stay in the data with this flag set rather than being removed.
        /// </summary>
        [DataMember]
        public bool Archived { get; set; }
    }
}
