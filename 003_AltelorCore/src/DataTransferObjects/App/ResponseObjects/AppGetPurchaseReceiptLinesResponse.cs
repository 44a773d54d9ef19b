/*
 * Returns purchase receipt lines to the app as a single serialisable list of PurchaseReceiptLine
 * items.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetPurchaseReceiptLinesResponse
    {
        [DataMember]
        public List<PurchaseReceiptLine> PurchaseReceiptLines { get; set; }
    }
}
