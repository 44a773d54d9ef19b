/*
 * Answers a SuggestSuppliers query with matching SuggestedSupplier entries; the list stays null
 * unless the sender fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class SuggestSuppliersResponse
    {
        [DataMember]
        public List<SuggestedSupplier> SuggestedSuppliers { get; set; }
    }
}
