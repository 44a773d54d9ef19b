/*
 * Stock of one product at one location within a site, holding its quantity on hand and whether it
 * is the product's primary location. The keys of the product site, product and location sit beside
 * display text for the site name and location code. The row is stored with a supplied Oid.
 */
using Altelor.Core;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
    {
    [Serializable]
    [DataContract]
    public class ProductLocation : IKey
        {
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        [DataMember]
        public Int32 ProductSite
            {
            get;
            set;
            }
        /// <summary>
        /// Indexed so all the locations of one product can be found by that product's Oid.
        /// </summary>
        [DataMember]
        [Indexed]
        public Int32 Product
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String SiteName
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Location
            {
            get;
            set;
            }
        [DataMember]
        public String LocationCode
            {
            get;
            set;
            }
        [DataMember]
        public Decimal QuantityOnHand
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsPrimary
            {
            get;
            set;
            }
        /// <summary>
        /// SupplyType here is a String, whereas Location.SupplyType uses the SupplyType type.
        /// </summary>
        [DataMember]
        public String SupplyType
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
        }
    }
