/*
 * Asks for sites with the header and LastUpdated. AppGetSitesResponse answers with a single list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetSites
    /// </summary>
    [DataContract]
    public class AppGetSites
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
