/*
 * Answers a SaveOrder request with the unsigned transaction number of the saved order.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp.ResponseObjects
{
    [DataContract]
    public class SaveOrderResponse
    {
        [DataMember]
        public uint TransactionNumber { get; set; }
    }
}
