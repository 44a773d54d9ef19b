/*
 * Reply to an invoice request, carrying only a new barcode string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.ResponseObjects
{
    [DataContract]
    public class PosGetInvoiceResponse
    {
        [DataMember]
        public string NewBarcode { get; set; }
    }
}
