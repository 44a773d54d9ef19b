/*
 * Request whose only member is the common RequestHeader, so nothing else is sent.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class ValidateCredentials
    {
        /// <summary>
        /// Gets or sets the request header.
        /// </summary>
        /// <value>The request header.</value>
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
    }
}
