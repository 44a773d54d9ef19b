/*
 * Answers AppFinalisePurchaseReceipt with either validation messages explaining why the receipt
 * was not finalised, or the finalised PurchaseReceipt.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppFinalisePurchaseReceiptResponse
    {
        [DataMember]
        public List<ValidationMessage> ValidationMessages { get; set; }

        [DataMember]
        public PurchaseReceipt PurchaseReceipt { get; set; }
    }
}
