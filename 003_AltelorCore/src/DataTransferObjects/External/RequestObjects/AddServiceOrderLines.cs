/*
 * Data contract carrying a request header, a transaction number and a list of ServiceOrderLine
 * items, all serialized as data members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
    [DataContract]
    public class AddServiceOrderLines
    {
        [DataMember]
        public RequestHeader RequestHeader { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public IList<ServiceOrderLine> OrderLines { get; set; }
    }
}
