/*
 * Ends picking of a sale shipment. It sends the shipment and the request header together with an
 * EndSaleShipmentPickingOption from the portable enumerations.
 */
using Altelor.Core.Portable.Enumerations;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppEndSaleShipmentPicking
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public SaleShipment SaleShipment { get; set; }

        [DataMember]
        public EndSaleShipmentPickingOption Option { get; set; }

        [DataMember]
        public string CarrierJSON { get; set; }

        [DataMember]
        public string ConsignmentsJSON { get; set; }
    }
}
