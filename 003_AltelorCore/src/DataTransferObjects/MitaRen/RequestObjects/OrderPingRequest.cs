/*
 * Wraps an OrderPing with the general RequestHeader, not the till header used by point-of-sale
 * requests.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.MitaRen.RequestObjects
{
    [DataContract]
    public class OrderPingRequest
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public OrderPing OrderPing { get; set; }
    }
}
