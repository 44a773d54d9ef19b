/*
 * Asks for product locations since LastUpdated, with optional Product and Location keys. Both are
 * int?, so either can be left null, while LastUpdated is always sent.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetProductLocations
    /// </summary>
    [DataContract]
    public class AppGetProductLocations
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }

        [DataMember]
        public int? Product { get; set; }

        [DataMember]
        public int? Location { get; set; }
    }
}
