/*
 * Asks for product units with the header and LastUpdated, which is DateTime.MinValue when the
 * caller leaves it unset.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetProductUnits
    /// </summary>
    [DataContract]
    public class AppGetProductUnits
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
