/*
 * Carries the free-text query string used to look up suggested products.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class SuggestProducts
    {
        [DataMember]
        public string Query { get; set; }
    }
}
