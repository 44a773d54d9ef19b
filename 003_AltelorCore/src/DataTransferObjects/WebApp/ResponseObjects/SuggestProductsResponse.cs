/*
 * Answers a SuggestProducts query with matching SuggestedProduct entries; the list stays null
 * unless the sender fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class SuggestProductsResponse
    {
        [DataMember]
        public List<SuggestedProduct> SuggestedProducts { get; set; }
    }
}
