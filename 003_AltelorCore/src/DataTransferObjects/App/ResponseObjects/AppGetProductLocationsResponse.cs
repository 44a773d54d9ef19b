/*
 * Returns the product locations matching the request's Product and Location as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetProductLocationsResponse
    {
        [DataMember]
        public List<ProductLocation> ProductLocations { get; set; }
    }
}
