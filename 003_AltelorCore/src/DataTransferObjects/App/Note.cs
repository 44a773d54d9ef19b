/*
 * A free-text note attached to some other record, stored and sent with a supplied Oid.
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
    public class Note : IKey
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
        public String Text
            {
            get;
            set;
            }
        /// <summary>
        /// TargetType says which kind of record TargetKey belongs to, so only the pair together
        /// identifies the target; TargetKey alone is ambiguous.
        /// </summary>
        [DataMember]
        public NoteType TargetType
            {
            get;
            set;
            }
        [DataMember]
        public Int32 TargetKey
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
