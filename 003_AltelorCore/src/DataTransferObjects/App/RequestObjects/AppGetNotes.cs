/*
 * Asks for notes with the header and LastUpdated, the same shape as the other reference-data Get
 * requests here.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetNotes
    /// </summary>
    [DataContract]
    public class AppGetNotes
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
