/*
 * A product with its identifiers, supplier, category, default units and prices, tax codes and last
 * activity dates. In transfer it carries child lists of site, price level, supplier, alternate ID,
 * association, kit and part records. None of those lists is stored in the product row, and the
 * child types shown here refer back through a product Oid field. Default units travel and are
 * stored as Oids, while the resolved ProductUnit objects exist only locally.
 */
using Altelor.Core;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App
    {

    [Serializable]
    [DataContract]
    public class Product : IKey
        {
        /// <summary>
        /// Both default unit keys start at -1 for a new Product. A deserialized product skips this
        /// constructor, so a unit key that is absent from the data reads 0 instead.
        /// </summary>
        public Product ( )
            {
            this.DefaultSellUnitOid = -1;
            this.DefaultBuyUnitOid = -1;
            }
        /// <summary>
        /// ProductID and Name form the two-column index IX-ProductID-Name, with ProductID first,
        /// which serves lookups by ProductID or by both columns. NOCASE makes these matches ignore
        /// ASCII letter case.
        /// </summary>
        [Collation("NOCASE")]
        [DataMember]
        [Indexed(Name = "IX-ProductID-Name", Order = 0)]
        public String ProductID
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        [Indexed(Name = "IX-ProductID-Name", Order = 1)]
        public String Name
            {
            get;
            set;
            }
        [DataMember]
        public ProductStatus Status
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String Model
            {
            get;
            set;
            }
        /// <summary>
        /// PrimarySupplier holds the supplier's Oid, while PrimarySupplierID and
        /// PrimarySupplierProductID carry text identifiers beside it.
        /// </summary>
        [DataMember]
        public Int32 PrimarySupplier
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String PrimarySupplierID
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String PrimarySupplierProductID
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String CategoryName
            {
            get;
            set;
            }
        [DataMember]
        public CategoryType CategoryType
            {
            get;
            set;
            }
        /// <summary>
        /// Named DefaultSellUnit on the wire and as the column, which frees that name for the
        /// unstored ProductUnit property; DefaultBuyUnitOid below follows the same pattern.
        /// </summary>
        [DataMember(Name = "DefaultSellUnit")]
        [Column("DefaultSellUnit")]
        public Int32 DefaultSellUnitOid
            {
            get;
            set;
            }
        [DataMember (Name="DefaultBuyUnit")]
        [Column ("DefaultBuyUnit")]
        public Int32 DefaultBuyUnitOid
            {
            get;
            set;
            }
        [DataMember]
        public Decimal DefaultSellPrice
            {
            get;
            set;
            }
        [DataMember]
        public Decimal DefaultBuyPrice
            {
            get;
            set;
            }
        [DataMember]
        public DateTime LastOrdered
            {
            get;
            set;
            }
        [DataMember]
        public DateTime LastReceived
            {
            get;
            set;
            }
        [DataMember]
        public DateTime LastShipped
            {
            get;
            set;
            }
        [DataMember]
        public Boolean DisplayOnWebsite
            {
            get;
            set;
            }
        [DataMember]
        public Boolean AllowSellDiscounts
            {
            get;
            set;
            }
        [DataMember]
        public String TaxCodeBuy
            {
            get;
            set;
            }
        [DataMember]
        public String TaxCodeSell
            {
            get;
            set;
            }
        [DataMember]
        public Boolean CatalogueProduct
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsDeleted
            {
            get;
            set;
            }
        /// <summary>
        /// Each of these lists is serialized with the product but ignored by the table mapping, so
        /// a product read from the database has them all null until they are loaded and assigned.
        /// </summary>
        [DataMember]
        [Ignore]
        public List<ProductSite> ProductSites
            {
            get;
            set;
            }
        [DataMember]
        [Ignore]
        public List<ProductPriceLevel> ProductPriceLevels
            {
            get;
            set;
            }
        [DataMember]
        [Ignore]
        public List<ProductSupplier> ProductSuppliers
            {
            get;
            set;
            }
        [DataMember]
        [Ignore]
        public List<AlternateProductID> AlternateProductIDs
            {
            get;
            set;
            }
        [DataMember]
        [Ignore]
        public List<ProductAssociation> ProductAssociations
            {
            get;
            set;
            }
        [DataMember]
        [Ignore]
        public List<KitItem> KitItems
            {
            get;
            set;
            }
        [DataMember]
        [Ignore]
        public List<ProductPart> ProductParts
            {
            get;
            set;
            }
        /// <summary>
        /// DefaultSellUnit and DefaultBuyUnit are neither stored nor serialized, so they stay null
        /// until they are set to the units that the Oid fields point at.
        /// </summary>
        [Ignore]
        public ProductUnit DefaultSellUnit
            {
            get;
            set;
            }
        [Ignore]
        public ProductUnit DefaultBuyUnit
            {
            get;
            set;
            }
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        }
    }
