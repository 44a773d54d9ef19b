/*
 * Data contract with a point-of-sale header and a DateStart to DateEnd range. It also holds total
 * quantity and value figures and lists of web orders, stocktakes and inbound transfers. Each is
 * serialized as a data member.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosSyncData
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }
        [DataMember]
        public DateTime DateStart { get; set; }
        [DataMember]
        public DateTime DateEnd { get; set; }
        [DataMember]
        public int TotalPOS_DataQty { get; set; }
        [DataMember]
        public decimal TotalPOS_DataValue { get; set; }
        [DataMember]
        public List<Order> POSWebOrders { get; set; }
        [DataMember]
        public List<Stocktake> POSStocktakes { get; set; }
        [DataMember]
        public List<Transfer> POSTransferIn { get; set; }
    }
}
