/*
 * Response listing Product objects plus an unsigned ProductCount; the count and the list are
 * separate members and may hold different values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetProductsResponse
    {
        [DataMember]
        public List<Product> Products { get; set; }
        [DataMember]
        public uint ProductCount { get; set; }
    }
}
