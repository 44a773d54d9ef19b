/*
 * Returns the purchase receipts sent to the app as one list under the PurchaseReceipts member.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetPurchaseReceiptsResponse
    {
        [DataMember]
        public List<PurchaseReceipt> PurchaseReceipts { get; set; }
    }
}
