/*
 * Asks for machines, sending the header and the LastUpdated timestamp, which is DateTime.MinValue
 * unless the caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetMachines
    /// </summary>
    [DataContract]
    public class AppGetMachines
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
