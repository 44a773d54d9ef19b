/*
 * Asks for purchase receipts by header and LastUpdated. AppGetPurchaseReceiptsResponse answers
 * with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetPurchaseReceipts
    /// </summary>
    [DataContract]
    public class AppGetPurchaseReceipts
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
