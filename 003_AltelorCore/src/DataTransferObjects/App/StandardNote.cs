/*
 * A stock piece of text a technician can pick instead of typing, such as a repair description.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class StandardNote : IKey {

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public string Note { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

    }

}
