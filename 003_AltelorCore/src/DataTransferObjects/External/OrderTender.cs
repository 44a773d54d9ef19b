/*
 * One payment tender on an order: a tender ID, an optional gift voucher number and the amount,
 * numbered 1 to 3 by the Order in their DataMember attributes.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class OrderTender
    {
        [DataMember(IsRequired = true, Order = 1)]
        public string TenderID { get; set; }

        [DataMember(IsRequired = false, Order = 2)]
        public string GiftVoucherNumber { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public decimal Value { get; set; }
    }
}
