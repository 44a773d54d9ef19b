/*
 * Request to cancel an order identified by prefix plus number, sent with a header and a reference
 * number for the refund.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class CancelOrder
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public string OrderNumberPrefix { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string ReferenceNumberRefund { get; set; }
    }
}
