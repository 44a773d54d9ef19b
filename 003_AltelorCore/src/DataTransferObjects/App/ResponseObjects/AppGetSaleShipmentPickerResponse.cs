/*
 * Returns the single User recorded as picker for a sale shipment.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetSaleShipmentPickerResponse
    {
        [DataMember]
        public User Picker { get; set; }
    }
}
