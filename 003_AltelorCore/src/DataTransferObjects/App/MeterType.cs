/*
 * A meter type code that Meter.MeterType refers to by Oid, stored with a supplied key. Unlike
 * CardType, its Code has no NOCASE collation, so matches on it use SQLite's default case-sensitive
 * comparison.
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
    public class MeterType : IKey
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
        public String Code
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
