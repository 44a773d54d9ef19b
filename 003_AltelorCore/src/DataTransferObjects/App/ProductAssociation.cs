/*
 * A link from one product to another, of a given AssociationType, with both product names carried
 * for display and three quantities for free-product rules. It is stored with a supplied Oid and
 * travels inside Product.ProductAssociations.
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
    public class ProductAssociation : IKey
        {
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        /// <summary>
        /// Indexed so the associations leading from one product can be found by its Oid.
        /// ProductAssociatedTo has no index, so the reverse lookup scans the table.
        /// </summary>
        [DataMember]
        [Indexed]
        public Int32 ProductAssociatedFrom
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String ProductAssociatedFromName
            {
            get;
            set;
            }
        [DataMember]
        public Int32 ProductAssociatedTo
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String ProductAssociatedToName
            {
            get;
            set;
            }
        [DataMember]
        public String AssociationType
            {
            get;
            set;
            }
        /// <summary>
        /// The three free-product quantities are Decimal and are not checked against each other
        /// here.
        /// </summary>
        [DataMember]
        public Decimal QuantityForFreeProduct
            {
            get;
            set;
            }
        [DataMember]
        public Decimal QuantityOfFreeProducts
            {
            get;
            set;
            }
        [DataMember]
        public Decimal FreeProductCap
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
