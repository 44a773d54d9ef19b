/*
 * Asks for card types with the header and LastUpdated. That DateTime is a value type, so it is
 * always serialised.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetCardTypes
    /// </summary>
    [DataContract]
    public class AppGetCardTypes
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
