/*
 * Asks for locations with only the header and LastUpdated. A value left unset is sent as
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetLocations
    /// </summary>
    [DataContract]
    public class AppGetLocations
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
