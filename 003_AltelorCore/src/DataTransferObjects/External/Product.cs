/*
 * Carries a full product: identity and status, supplier and manufacturer codes, tax code and rate,
 * category, web categories, alternate IDs, associations, price levels, per-site data, custom
 * fields, image, default sell unit and price history. Nested objects arrive as a Category, a
 * ProductUnit and lists of ProductAssociation, ProductPriceLevel and other types. Each is set by
 * the caller and is null until then.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Product
    {
        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ProductStatus Status { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Manufacturer { get; set; }

        [DataMember]
        public string PrimarySupplierCardID { get; set; }

        [DataMember]
        public string SupplierProductID { get; set; }

        [DataMember]
        public string ManufacturerProductID { get; set; }

        [DataMember]
        public string TaxCode { get; set; }

        [DataMember]
        public decimal TaxRate { get; set; }

        [DataMember]
        public Category Category { get; set; }
        
        [DataMember]
        public List<WebCategory> WebCategories { get; set; }
        
        /// <summary>
        /// There are two alternate-ID lists: plain strings here and AlternateProductID objects
        /// below. They are separate members, and neither is built from the other.
        /// </summary>
        [DataMember]
        public List<string> AlternateProductIDs { get; set; }

        [DataMember]
        public List<AlternateProductID> AlternateIDs { get; set; }

        [DataMember]
        public List<ProductAssociation> ProductAssociations { get; set; }

        [DataMember]
        public List<ProductPriceLevel> ProductPriceLevels { get; set; }

        [DataMember]
        public List<ProductSite> ProductSites { get; set; }

        [DataMember]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        [DataMember]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Raw image bytes travel alongside ImageUrl, and either or both may be null.
        /// </summary>
        [DataMember]
        public byte[] Image { get; set; }

        [DataMember]
        public ProductUnit DefaultSellUnit { get; set; }

        [DataMember]
        public decimal MinimumSaleQuantity { get; set; }

        /// <summary>
        /// Nullable, so an unknown update time is null, while ImageLastUpdated below is not
        /// nullable and reads DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime? LastUpdated { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public DateTime ImageLastUpdated { get; set; }

        [DataMember]
        public decimal WasPrice { get; set; }

        /// <summary>
        /// A nullable date paired with WasPrice, which as a plain decimal reads 0 when no earlier
        /// price is set.
        /// </summary>
        [DataMember]
        public DateTime? WasPriceDate { get; set; }

        [DataMember]
        public string Keywords { get; set; }

        [DataMember]
        public bool DisplayOnWebsite { get; set; }

        [DataMember]
        public string Brand { get; set; }
    }
}
