/*
 * One line of a label run, holding the product, its ID and barcode, a quantity and an alternate ID
 * key. It is tied to its ProductLabel by that header's Oid.
 */
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
    {
    [Serializable]
    [DataContract]
    public class ProductLabelLine : IKey
        {
        /// <summary>
        /// Starts Oid at -1, as ProductLabel does, and the local database assigns the real key on
        /// insert.
        /// </summary>
        public ProductLabelLine ( )
            {
            this.Oid = -1;
            }

        [DataMember]
        [PrimaryKey]
        [AutoIncrement]
        public Int32 Oid { get; set; }

        [DataMember]
        public Int32 ProductLabel
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Product
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String ProductID
            {
            get;
            set;
            }
        [DataMember]
        public Decimal Quantity
            {
            get;
            set;
            }
        [DataMember]
        public String Barcode
            {
            get;
            set;
            }
        /// <summary>
        /// Despite its name, this holds an Int32 key rather than an AlternateProductID object.
        /// </summary>
        [DataMember]
        public Int32 AlternateProductID
            {
            get;
            set;
            }
        }
    }
