/*
 * Returns one page of products, each with its child lists, and in Deleted the products removed on
 * the server.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetProductsResponse
    {
        [DataMember]
        public List<Product> Products { get; set; }

        [DataMember]
        public List<Product> Deleted { get; set; }
    }
}
