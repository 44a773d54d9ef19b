/*
 * Request to update a sale quote, carrying a header and the quote as a SaleOrder.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class UpdateSaleQuote
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public SaleOrder SaleOrder { get; set; }
    }
}
