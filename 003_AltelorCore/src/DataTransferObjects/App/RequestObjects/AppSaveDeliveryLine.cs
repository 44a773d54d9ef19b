/*
 * Saves one DeliveryLine with the request header. AppSaveDeliveryLineResponse hands back a
 * DeliveryLine, while AppPostDelivery sends the whole Delivery.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Post the delivery
    /// </summary>
    [DataContract]
    public class AppSaveDeliveryLine
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DeliveryLine DeliveryLine { get; set; }
    }
}
