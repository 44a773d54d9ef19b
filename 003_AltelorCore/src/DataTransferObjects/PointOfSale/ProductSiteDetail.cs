/*
 * Holds one product's stock figures at one site: on hand, on order, on transfer in, on lay-by, on
 * customer order and pending adjustment. Its DataContract names no namespace, so the serializer
 * derives one from the .NET namespace.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract]
    public class ProductSiteDetail
    {
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public decimal QuantityOnHand { get; set; }
        [DataMember]
        public decimal QuantityOnOrder { get; set; }
        [DataMember]
        public decimal QuantityOnTransferIn { get; set; }
        [DataMember]
        public decimal QuantityOnLayBy { get; set; }
        [DataMember]
        public decimal QuantityOnCustomerOrder { get; set; }
        [DataMember]
        public decimal QuantityOnPendingAdjustment { get; set; }
    }
}
