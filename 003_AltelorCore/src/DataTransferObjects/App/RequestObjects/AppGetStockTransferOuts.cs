/*
 * Asks for stock transfer outs with the header and LastUpdated. AppGetStockTransferOutsResponse
 * answers with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetStockTransferOuts
    /// </summary>
    [DataContract]
    public class AppGetStockTransferOuts
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
