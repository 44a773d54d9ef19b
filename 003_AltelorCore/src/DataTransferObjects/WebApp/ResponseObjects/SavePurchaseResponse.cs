/*
 * Answers a SavePurchase request with the unsigned transaction number of the saved purchase.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class SavePurchaseResponse
    {
        [DataMember]
        public uint TransactionNumber { get; set; }
    }
}
