/*
 * Returns the sale shipments for the app as a single list of SaleShipment items.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetSaleShipmentsResponse
    {
        [DataMember]
        public List<SaleShipment> SaleShipments { get; set; }
    }
}
