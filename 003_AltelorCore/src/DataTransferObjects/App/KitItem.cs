/*
 * One component line of a kit. It records which product is the kit, which product goes into it and
 * in what quantity, and it carries both product names so they can be shown without looking up
 * either product.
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
    public class KitItem : IKey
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
        /// Indexed so all the components of one kit can be found by the kit product's Oid.
        /// </summary>
        [DataMember]
        [Indexed]
        public Int32 KitProduct
            {
            get;
            set;
            }
        [DataMember]
        public String KitProductName
            {
            get;
            set;
            }
        [DataMember]
        public Int32 KitComponent
            {
            get;
            set;
            }
        [DataMember]
        public String KitComponentName
            {
            get;
            set;
            }
        /// <summary>
        /// Decimal, so fractional quantities in a kit are allowed.
        /// </summary>
        [DataMember]
        public Decimal QuantityInKit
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
