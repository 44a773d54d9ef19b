/*
 * Carries the free-text query string used to look up suggested suppliers.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class SuggestSuppliers
    {
        [DataMember]
        public string Query { get; set; }
    }
}
