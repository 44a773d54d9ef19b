/*
 * Returns the meter types changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetMeterTypesResponse
    {
        [DataMember]
        public List<MeterType> MeterTypes { get; set; }
    }
}
