/*
 * Asks who picks a stock transfer out, sending the whole StockTransferOut.
 * AppGetStockTransferOutPickerResponse answers with a User.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetStockTransferOutPicker
    /// </summary>
    [DataContract]
    public class AppGetStockTransferOutPicker
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public StockTransferOut StockTransferOut { get; set; }
    }
}
