/*
 * Asks for a Sale to be saved as an order, together with the operator code of whoever is saving
 * it.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class SaveOrder
    {
        [DataMember]
        public string OperatorCode { get; set; }
        [DataMember]
        public Sale Sale { get; set; }
    }
}
