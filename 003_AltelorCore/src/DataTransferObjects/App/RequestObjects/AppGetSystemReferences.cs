/*
 * Asks for system references with the header and LastUpdated. AppGetSystemReferencesResponse
 * answers with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetSystemReferences
    /// </summary>
    [DataContract]
    public class AppGetSystemReferences
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
