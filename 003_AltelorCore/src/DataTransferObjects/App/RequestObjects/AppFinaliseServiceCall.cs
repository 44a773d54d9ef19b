/*
 * Finalises a service call, sending the full ServiceCall object together with the request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppFinaliseServiceCall
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public ServiceCall ServiceCall { get; set; }
    }
}
