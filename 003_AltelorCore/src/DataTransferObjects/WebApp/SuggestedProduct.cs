/*
 * Holds one entry of a product search result: the record's Oid, its product identifier and its
 * name, as listed by SuggestProductsResponse.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp
{
    [Serializable]
    public class SuggestedProduct
    {
        [DataMember]
        public Int32 Oid { get; set; }
        [DataMember]
        public String ProductID { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
