/*
 * Describes one parameter of the form or report keyed by FormReport: its name, its type as a
 * string, and two further strings, ParameterFields and ParameterData, which this class holds
 * without parsing. Like QueryFilter, it carries BuiltIn and IsDeleted flags.
 */
using System;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App
{
    [Serializable()]
    [DataContract]
    public class ReportParameter : IKey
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
        public string ParameterType { get; set; }

        [DataMember]
        public string ParameterFields { get; set; }

        [DataMember]
        public string ParameterData { get; set; }

        [DataMember]
        public bool BuiltIn { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

    }

}
