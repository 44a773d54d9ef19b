/*
 * Asks for territories with the header and LastUpdated. AppGetTerritoriesResponse answers with one
 * list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetTerritories
    /// </summary>
    [DataContract]
    public class AppGetTerritories
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
