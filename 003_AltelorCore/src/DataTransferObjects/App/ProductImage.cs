/*
 * A named image kept as a byte array, which SQLite-net stores as a blob and the serializer sends
 * whole. Name matches ignore ASCII case, and Oid is supplied rather than generated.
 */
using SQLite;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
    {

    [Serializable]
    [DataContract]
    public class ProductImage : IKey
        {
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String Name
            {
            get;
            set;
            }
        [DataMember]
        public byte[] Image
            {
            get;
            set;
            }
        }
    }
