/*
 * Finalises a purchase receipt, sending the full PurchaseReceipt object together with the request
 * header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppFinalisePurchaseReceipt
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public PurchaseReceipt PurchaseReceipt { get; set; }
    }
}
