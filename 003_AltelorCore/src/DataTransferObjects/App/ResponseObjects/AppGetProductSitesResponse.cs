/*
 * Returns the product's stock figures at each site as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetProductSitesResponse
    {
        [DataMember]
        public List<ProductSite> ProductSites { get; set; }
    }
}
