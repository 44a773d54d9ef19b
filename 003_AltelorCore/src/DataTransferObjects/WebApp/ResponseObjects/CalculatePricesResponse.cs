/*
 * Answers a CalculatePrices request with a list of PriceLine entries; the list is null unless the
 * sender assigns it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class CalculatePricesResponse
    {
        [DataMember]
        public List<PriceLine> PriceLines { get; set; }
    }
}
