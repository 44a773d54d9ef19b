/*
 * Posts a whole Delivery with the request header. AppPostDeliveryResponse has no members, so it
 * returns nothing beyond the reply.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppPostDelivery
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public Delivery Delivery { get; set; }
    }
}
