/*
 * Returns the standard notes as one serialisable list, in reply to AppGetStandardNotes.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetStandardNotesResponse
    {
        [DataMember]
        public List<StandardNote> StandardNotes { get; set; }
    }
}
