/*
 * Returns stock transfer outs to the app as one list, in reply to AppGetStockTransferOuts.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetStockTransferOutsResponse
    {
        [DataMember]
        public List<StockTransferOut> StockTransferOuts { get; set; }
    }
}
