/*
 * Asks for a Sale to be completed, together with the operator code of whoever is completing it.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class CompleteSale
    {
        [DataMember]
        public string OperatorCode { get; set; }
        [DataMember]
        public Sale Sale { get; set; }
    }
}
