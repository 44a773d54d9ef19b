/*
 * Carries the free-text query string used to look up suggested customers.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class SuggestCustomers
    {
        [DataMember]
        public string Query { get; set; }
    }
}
