/*
 * Returns the activities changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetActivitiesResponse
    {
        [DataMember]
        public List<Activity> Activities { get; set; }
    }
}
