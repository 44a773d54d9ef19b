/*
 * Records a product's stock at one site: quantity, value and net quantity on hand, and the key of
 * its primary location. The Product, Site and PrimaryLocation objects sit beside the three keys.
 * Being marked Ignore and lacking DataMember, they are neither stored nor serialized, so after a
 * row is loaded or received they stay null until code assigns them.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ProductSite : IKey
    {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [Column("Site")]
        [DataMember(Name="Site")]
        public int SiteOid { get; set; }

        /// <summary>
        /// Only this key, not SiteOid, has an index.
        /// </summary>
        [Column("Product")]
        [DataMember(Name="Product")]
        [Indexed]
        public int ProductOid { get; set; }

        [DataMember]
        public decimal QuantityOnHand { get; set; }

        [DataMember]
        public decimal ValueOnHand { get; set; }

        [DataMember]
        public decimal NetQuantityOnHand { get; set; }

        [Column("PrimaryLocation")]
        [DataMember(Name="PrimaryLocation")]
        public int PrimaryLocationOid { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Product Product { get; set; }

        [Ignore]
        public Site Site { get; set; }

        [Ignore]
        public Location PrimaryLocation { get; set; }

        #endregion


    }

}
