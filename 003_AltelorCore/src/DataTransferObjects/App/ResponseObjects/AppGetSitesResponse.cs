/*
 * Returns the sites to the app as one list, in reply to AppGetSites.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetSitesResponse
    {
        [DataMember]
        public List<Site> Sites { get; set; }
    }
}
