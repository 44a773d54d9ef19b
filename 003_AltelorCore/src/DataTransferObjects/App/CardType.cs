/*
 * A card type code that Card refers to through CardTypeOid. Its Oid is supplied rather than
 * generated, and NOCASE on Code makes matches ignore ASCII case.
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
    public class CardType : IKey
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
        public String Code
            {
            get;
            set;
            }
        /// <summary>
        /// Unlike the IsDeleted flag on Card, this flag is both serialized and stored.
        /// </summary>
        [DataMember]
        public Boolean IsDeleted
            {
            get;
            set;
            }
        }
    }
