/*
 * Asks for standard notes with the header and LastUpdated. AppGetStandardNotesResponse answers
 * with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetStandardNotes
    /// </summary>
    [DataContract]
    public class AppGetStandardNotes
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
