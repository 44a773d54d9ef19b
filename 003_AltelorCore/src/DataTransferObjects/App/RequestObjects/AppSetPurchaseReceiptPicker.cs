/*
 * Sets the picker on a purchase receipt by sending the whole PurchaseReceipt. It mirrors
 * AppGetPurchaseReceiptPicker, which sends the same shape.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/SetPurchaseReceiptPicker
    /// </summary>
    [DataContract]
    public class AppSetPurchaseReceiptPicker
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public PurchaseReceipt PurchaseReceipt { get; set; }
    }
}
