/*
 * Submits one StockAdjustment made at a till, carried together with that till's request header in
 * a single message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosSubmitStockAdjustment
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public StockAdjustment StockAdjustment { get; set; }
    }
}
