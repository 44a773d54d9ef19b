/*
 * Asks for meters with the header and LastUpdated. As a non-nullable DateTime, the timestamp is
 * always serialised.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetMeters
    /// </summary>
    [DataContract]
    public class AppGetMeters
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
