/*
 * Gathers display details for one product: status, prices, supplier, discount permission,
 * description, notes, and per-site and movement details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// Unlike Product, it implements no key interface, and Supplier is plain text rather than an
    /// ID.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/ProductDetail")]
    public class ProductDetail
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public ProductStatus Status { get; set; }
        [DataMember]
        public decimal Price { get; set; }
        [DataMember]
        public decimal CostPrice { get; set; }
        [DataMember]
        public decimal WasPrice { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public bool AllowDiscount { get; set; }
        /// <summary>
        /// SiteDetails and MovementDetails both start null until assigned.
        /// </summary>
        [DataMember]
        public List<ProductSiteDetail> SiteDetails { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public List<ProductMovementDetail> MovementDetails { get; set; }
    }
}
