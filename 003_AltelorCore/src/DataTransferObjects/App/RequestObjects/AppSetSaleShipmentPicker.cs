/*
 * Request message the app sends to set the picker on a sale shipment, carrying the shared app
 * request header together with the shipment itself.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppSetSaleShipmentPicker
    {
        /// <summary>
        /// Die nodige inligting van die App.
        /// </summary>
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }
        /// <summary>
        /// Die verkoop aflewering
        /// </summary>
        [DataMember]
        public SaleShipment SaleShipment { get; set; }
    }
}
