/*
 * Request carrying a SaleShipment plus Finalise and Invoice flags; the two flags are independent,
 * and each deserializes as false when omitted.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class CreateShipment
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public SaleShipment SaleShipment { get; set; }

        [DataMember]
        public bool Finalise { get; set; }

        [DataMember]
        public bool Invoice { get; set; }
	}
}
