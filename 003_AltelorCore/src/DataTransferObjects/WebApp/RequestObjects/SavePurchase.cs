/*
 * Asks for a Purchase to be saved, together with the operator code of whoever is saving it;
 * SavePurchaseResponse returns its transaction number.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class SavePurchase
    {
        [DataMember]
        public string OperatorCode { get; set; }
        [DataMember]
        public Purchase Purchase { get; set; }
    }
}
