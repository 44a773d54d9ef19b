/*
 * Defines a payment tender: its id and method, whether it shows at the point of sale, whether
 * counting is required, whether negative amounts are allowed, the card names it accepts and a
 * surcharge percent.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Tender")]
    public class Tender : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string TenderID { get; set; }
        [DataMember]
        public string TenderMethod { get; set; }
        [DataMember]
        public bool AvailableOnPointOfSale { get; set; }
        [DataMember]
        public bool CountRequired { get; set; }
        [DataMember]
        public bool AllowNegativeTender { get; set; }
        [DataMember]
        public List<CardName> CardNames { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal SurchargeFeePercent { get; set; }
        /// <summary>
        /// This is a plain int, unlike the nullable oids elsewhere, so an unset value reads as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public int SurchargeFeeProduct { get; set; }
    }
}
