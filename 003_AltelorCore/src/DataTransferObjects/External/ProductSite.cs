/*
 * Stock figures for one site: the SiteID key plus on-hand, available and net on-hand quantities,
 * held as decimals so fractional units pass through.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{   
    [Serializable]
    public class ProductSite
    {        
        [DataMember]
        public string SiteID { get; set; }

        [DataMember]
        public decimal QuantityOnHand { get; set; }

        [DataMember]
        public decimal QuantityAvailable { get; set; }

        [DataMember]
        public decimal NetQuantityOnHand { get; set; }
    }
}
