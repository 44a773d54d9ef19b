/*
 * Asks for a product image. Product here is an int key, not the Product object that
 * AppGetProductSites sends.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppGetProductImage
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public int Product { get; set; }
    }
}
