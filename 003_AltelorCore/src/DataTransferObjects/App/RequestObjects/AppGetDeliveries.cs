/*
 * Asks for deliveries with the header, LastUpdated and a list of int Keys. Keys is a reference
 * type, so unlike LastUpdated it can be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetDeliveries
    /// </summary>
    [DataContract]
    public class AppGetDeliveries
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }

        [DataMember]
        public List<int> Keys { get; set; }
    }
}
