/*
 * A transaction type with its code and description.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    /// <summary>
    /// Rows are keyed by the Oid set on the object, since the key is not AutoIncrement. IsDeleted
    /// is stored and sent like any other column.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class TransactionType : IKey {

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

    }

}
