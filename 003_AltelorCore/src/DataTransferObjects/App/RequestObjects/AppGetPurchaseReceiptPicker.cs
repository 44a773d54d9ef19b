/*
 * Asks who picks a purchase receipt. AppGetPurchaseReceiptPickerResponse answers with a User, and
 * AppSetPurchaseReceiptPicker sends the same receipt shape.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetPurchaseReceiptPicker
    /// </summary>
    [DataContract]
    public class AppGetPurchaseReceiptPicker
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public PurchaseReceipt PurchaseReceipt { get; set; }
    }
}
