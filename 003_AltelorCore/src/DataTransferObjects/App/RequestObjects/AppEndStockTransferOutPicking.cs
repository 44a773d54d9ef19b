/*
 * Ends picking of a stock transfer out, sending the whole StockTransferOut object along with the
 * request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    [DataContract]
    public class AppEndStockTransferOutPicking
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public StockTransferOut StockTransferOut { get; set; }
    }
}
