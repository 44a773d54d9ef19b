/*
 * Asks for a product's sites, sending the whole Product object rather than an int key.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppGetProductSites
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public Product Product { get; set; }
    }
}
