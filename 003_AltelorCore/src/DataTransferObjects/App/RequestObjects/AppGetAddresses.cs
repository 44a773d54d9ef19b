/*
 * Asks for addresses with the header and a non-nullable LastUpdated. If left unset, LastUpdated is
 * DateTime.MinValue, the earliest possible time.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetAddresses
    /// </summary>
    [DataContract]
    public class AppGetAddresses
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
