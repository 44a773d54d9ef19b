/*
 * Carries a product as a workstation uses it: identifiers, supplier codes, tax code, prices, stock
 * quantities and stocktake flags. It also holds alternate IDs, per-price-level prices and
 * associations with other products. It is keyed by a single Oid with no workstation part.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/Product")]
    public class Product : IKeyObject
    {
        
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string ProductID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string SupplierID { get; set; }
        [DataMember]
        public string SupplierProductID { get; set; }
        /// <summary>
        /// Oid of the tax code used when selling; null when none is linked.
        /// </summary>
        [DataMember]
        public int? TaxCodeSellOid { get; set; }
        [DataMember]
        public decimal WasPrice { get; set; }
        [DataMember]
        public DateTime WasPriceDate { get; set; }
        [DataMember]
        public decimal CostPrice1 { get; set; }
        [DataMember]
        public ProductType Type { get; set; }
        [DataMember]
        public bool AllowSellPriceDiscounts { get; set; }
        /// <summary>
        /// Quantities are decimal, so fractional amounts such as 2.5 are kept exactly.
        /// </summary>
        [DataMember]
        public decimal QuantityOnHand { get; set; }
        [DataMember]
        public decimal QuantityOnLayBy { get; set; }
        [DataMember]
        public bool StocktakePresetItem { get; set; }
        [DataMember]
        public bool Counted { get; set; }
        [DataMember]
        public int? CategoryOid { get; set; }
        [DataMember]
        public List<AlternateProductID> AlternateProductIDs { get; set; }
        [DataMember]
        public bool PrintWasPrice { get; set; }
        [DataMember]
        public List<ProductPriceLevel> ProductPriceLevels { get; set; }
        /// <summary>
        /// Each association embeds full Product objects. A product that appears in its own
        /// associations therefore repeats in the graph, or loops, unless references are preserved.
        /// </summary>
        [DataMember]
        public List<ProductAssociation> ProductAssociations { get; set; }
        [DataMember]
        public bool AllowOnGiftRegistry { get; set; }
        [DataMember]
        public bool KitProduct { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
