/*
 * Returns the query filters to the app as one serialised list of QueryFilter items.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetQueryFiltersResponse
    {
        [DataMember]
        public List<QueryFilter> QueryFilters { get; set; }
    }
}
