/*
 * Asks for a purchase, identified by its transaction number, to be sent electronically under an
 * operator code; EdiPurchaseResponse carries the answer.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.RequestObjects
{
    [DataContract]
    public class EdiPurchase
    {
        [DataMember]
        public string OperatorCode { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
