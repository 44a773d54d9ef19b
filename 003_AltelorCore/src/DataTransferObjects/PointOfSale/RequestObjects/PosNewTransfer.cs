/*
 * Posts a new Transfer raised at a till, carried together with that till's request header in one
 * message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosNewTransfer
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public Transfer Transfer { get; set; }
    }
}
