/*
 * App request for delivery options: a header, the consignment items, a consignment note and the
 * Oid of the sale shipment they belong to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppGetDeliveryOptions
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public List<ConsignmentDetail> Consignments { get; set; }

        [DataMember]
        public string ConsignmentNote { get; set; }

        [DataMember]
        public int SaleShipmentOid { get; set; }
    }
}
