/*
 * Request pairing the common RequestHeader with one ServiceOrder, with the same shape as the sale
 * order request.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class CreateServiceOrder
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public ServiceOrder ServiceOrder { get; set; }
    }
}
