using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Die data kontrak vir die set stock transfer out picker web service metode
    /// </summary>
    [DataContract]
    public class AppSetStockTransferOutPicker
    {
        /// <summary>
        /// Die nodige inligting van die App.
        /// </summary>
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }
        /// <summary>
        /// Die stock transfer uit
        /// </summary>
        [DataMember]
        public StockTransferOut StockTransferOut { get; set; }
    }
}
