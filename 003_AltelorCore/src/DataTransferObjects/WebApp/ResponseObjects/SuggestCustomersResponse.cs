/*
 * Answers a SuggestCustomers query with matching SuggestedCustomer entries; the list stays null
 * unless the sender fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class SuggestCustomersResponse
    {
        [DataMember]
        public List<SuggestedCustomer> SuggestedCustomers { get; set; }
    }
}
