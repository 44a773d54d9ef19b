/*
 * Carries one tender applied to a sale. It holds the tender named, the amount, any rounding,
 * change and surcharge, and the response code, text and receipt returned by an electronic card
 * payment, along with the card type.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.WebApp
{
    public class SaleTender
    {
        [DataMember(IsRequired = true)]
        public string Tender { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Value { get; set; }
        [DataMember]
        public decimal Rounding { get; set; }
        [DataMember]
        public decimal Change { get; set; }
        [DataMember]
        public decimal Surcharge { get; set; }
        [DataMember]
        public string EftResponseCode { get; set; }
        [DataMember]
        public string EftResponseText { get; set; }
        [DataMember]
        public string EftReceipt { get; set; }
        [DataMember]
        public string CardType { get; set; }
    }
}
