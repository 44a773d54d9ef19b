/*
 * Returns the locations changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetLocationsResponse
    {
        [DataMember]
        public List<Location> Locations { get; set; }
    }
}
