/*
 * Holds one extra identifier for a product, kept both as a data contract for transfer and as a
 * SQLite row; a Product carries a list of these in AlternateProductIDs.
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
    public class AlternateProductID : IKey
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
        /// Indexed so the alternates of one product can be found by that product's Oid without
        /// scanning the table.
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
        public String ID
            {
            get;
            set;
            }
        [DataMember]
        public String ProductIDType
            {
            get;
            set;
            }
        [DataMember]
        public String ProductUnitCode
            {
            get;
            set;
            }
        /// <summary>
        /// Serialized for transfer but never stored, because Ignore keeps it out of the table.
        /// </summary>
        [DataMember]
        [Ignore]
        public Boolean IsDeleted
            {
            get;
            set;
            }
        }
    }
