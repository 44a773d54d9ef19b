/*
 * Returns the product units changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetProductUnitsResponse
    {
        [DataMember]
        public List<ProductUnit> ProductUnits { get; set; }
    }
}
