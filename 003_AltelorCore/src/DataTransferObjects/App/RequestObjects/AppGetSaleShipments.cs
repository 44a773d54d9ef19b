/*
 * Asks for sale shipments with the header and LastUpdated. AppGetSaleShipmentsResponse answers
 * with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetSaleShipments
    /// </summary>
    [DataContract]
    public class AppGetSaleShipments
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
