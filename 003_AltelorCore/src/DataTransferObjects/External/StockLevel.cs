/*
 * The same three decimal stock quantities as ProductSite, without the SiteID key.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class StockLevel
    {
        [DataMember]
        public decimal QuantityOnHand { get; set; }

        [DataMember]
        public decimal QuantityAvailable { get; set; }

        [DataMember]
        public decimal NetQuantityOnHand { get; set; }
    }
}
