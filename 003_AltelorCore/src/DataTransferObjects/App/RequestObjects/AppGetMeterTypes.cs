/*
 * Asks for meter types by header and LastUpdated. An unset LastUpdated is sent as
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetMeterTypes
    /// </summary>
    [DataContract]
    public class AppGetMeterTypes
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
