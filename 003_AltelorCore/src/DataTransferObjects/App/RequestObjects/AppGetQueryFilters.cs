/*
 * Asks for query filters with the header and LastUpdated. AppGetQueryFiltersResponse answers with
 * one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetQueryFilters
    /// </summary>
    [DataContract]
    public class AppGetQueryFilters
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
