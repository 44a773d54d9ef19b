/*
 * Returns a purchase receipt's picker as a User. Note that this type is declared in the
 * RequestObjects namespace.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Response for the service App/GetPurchaseReceiptPicker
    /// </summary>
    [DataContract]
    public class AppGetPurchaseReceiptPickerResponse
    {
        [DataMember]
        public User Picker { get; set; }
    }
}
