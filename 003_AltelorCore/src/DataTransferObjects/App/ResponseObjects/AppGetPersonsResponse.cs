/*
 * Returns the persons changed since the request's LastUpdated as one list named People.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetPersonsResponse
    {
        [DataMember]
        public List<Person> People { get; set; }
    }
}
