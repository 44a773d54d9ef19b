/*
 * Returns a stock transfer out's picker as a User. This type is declared in the RequestObjects
 * namespace.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Response for the service App/GetStockTransferOutPicker
    /// </summary>
    [DataContract]
    public class AppGetStockTransferOutPickerResponse
    {
        [DataMember]
        public User Picker { get; set; }
    }
}
