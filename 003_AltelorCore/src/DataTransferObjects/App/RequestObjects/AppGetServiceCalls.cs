/*
 * Asks for service calls with the header and LastUpdated. AppGetServiceCallsResponse answers with
 * one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetServiceCalls
    /// </summary>
    [DataContract]
    public class AppGetServiceCalls
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
