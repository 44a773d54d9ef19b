/*
 * Saves a GiftRegistry edited at a till, carried together with that till's request header in one
 * message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosSaveGiftRegistry
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public GiftRegistry GiftRegistry { get; set; }
    }
}
