/*
 * Ends put-away for a purchase receipt, sending the whole PurchaseReceipt object with the request
 * header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppEndStockPutAway
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public PurchaseReceipt PurchaseReceipt { get; set; }
    }
}
