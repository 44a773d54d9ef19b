/*
 * Asks who picks a sale shipment, sending the whole SaleShipment. AppGetSaleShipmentPickerResponse
 * answers with a single User.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetSaleShipmentPicker
    /// </summary>
    [DataContract]
    public class AppGetSaleShipmentPicker
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public SaleShipment SaleShipment { get; set; }
    }
}
