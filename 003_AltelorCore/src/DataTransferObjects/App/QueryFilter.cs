/*
 * Stores a named query string against the form or report key held in FormReport, plus BuiltIn and
 * IsDeleted flags. Name and Query use SQLite's default collation, so equality on them is
 * case-sensitive.
 */
using System;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App
{
    [Serializable()]
    [DataContract]
    public class QueryFilter : IKey
    {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public int FormReport{ get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public bool BuiltIn { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

    }

}
