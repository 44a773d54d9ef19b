/*
 * Posts a new GiftVoucher created at a till, carried together with that till's request header in
 * one message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosNewGiftVoucher
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public GiftVoucher GiftVoucher { get; set; }
    }
}
