/*
 * One system setting or lookup code: its type name, code, value and description. Settings are
 * read by Code, lookups such as service activity types by SystemTypeName.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class SystemReference : IKey {

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public string SystemTypeName { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

    }

}
