/*
 * Point-of-sale request for an invoice by its transaction number, which is sent as a string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosGetInvoice
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public string TransactionNumber { get; set; }
    }
}
