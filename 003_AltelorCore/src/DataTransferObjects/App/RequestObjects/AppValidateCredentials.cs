/*
 * Request message the app sends to check credentials, carrying the shared request header and the
 * device identifier.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppValidateCredentials
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }
        [DataMember]
        public string DeviceID { get; set; }
    }
}
