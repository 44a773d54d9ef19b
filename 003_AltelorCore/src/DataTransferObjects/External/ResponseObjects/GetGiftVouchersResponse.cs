/*
 * Reply holding a list of gift vouchers and an unsigned result count sent alongside the list, not
 * taken from its length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetGiftVouchersResponse
    {
        [DataMember]
        public List<GiftVoucher> GiftVouchers { get; set; }

        [DataMember]
        public uint ResultCount { get; set; }
    }
}
