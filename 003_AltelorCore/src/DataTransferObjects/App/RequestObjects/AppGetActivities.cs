/*
 * Asks for activities using only the header and LastUpdated. Because a DateTime cannot be null, an
 * unset value is sent as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetActivities
    /// </summary>
    [DataContract]
    public class AppGetActivities
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
