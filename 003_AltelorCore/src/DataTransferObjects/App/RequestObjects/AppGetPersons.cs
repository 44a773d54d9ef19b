/*
 * Asks for persons with the header and LastUpdated. The timestamp cannot be null, so when unset it
 * is DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetPersons
    /// </summary>
    [DataContract]
    public class AppGetPersons
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
