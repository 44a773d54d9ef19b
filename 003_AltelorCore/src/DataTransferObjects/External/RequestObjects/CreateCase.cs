/*
 * Request pairing the common RequestHeader with the Case object to be created.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class CreateCase
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }

        [DataMember]
        public Case Case { get; set; }

	}
}
