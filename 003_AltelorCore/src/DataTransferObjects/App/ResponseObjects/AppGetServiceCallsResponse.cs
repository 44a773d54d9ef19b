/*
 * Returns service calls to the app as one serialisable list, in reply to AppGetServiceCalls.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetServiceCallsResponse
    {
        [DataMember]
        public List<ServiceCall> ServiceCalls { get; set; }
    }
}
