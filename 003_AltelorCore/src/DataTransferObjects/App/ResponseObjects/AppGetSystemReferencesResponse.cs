/*
 * Answers AppGetSystemReferences with a single list of SystemReference items. That request sends
 * only the header and its LastUpdated value.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    /// <summary>
    /// Response for the response App/GetSystemReferences
    /// </summary>
    [DataContract]
    public class AppGetSystemReferencesResponse
    {
        [DataMember]
        public List<SystemReference> SystemReferences { get; set; }
    }
}
