/*
 * Carries a single OrderId string naming the order being pinged.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.MitaRen
{
    [DataContract]
    public class OrderPing
    {
        [DataMember]
        public string OrderId { get; set; }
    }
}
