/*
 * Posts a single PayinPayout record from a till, carried together with that till's request header
 * in one message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosPostPayinPayout
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public PayinPayout PayinPayout { get; set; }
    }
}
