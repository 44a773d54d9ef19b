/*
 * Returns the notes changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetNotesResponse
    {
        [DataMember]
        public List<Note> Notes { get; set; }
    }
}
