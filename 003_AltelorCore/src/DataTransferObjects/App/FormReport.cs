/*
 * A report definition offered to the client, stored as a SQLite row with a supplied Oid. It
 * carries its category both as a key and as a name, so the name can be shown without a lookup. It
 * also holds flags saying whether the report is built in, enabled, executable and shown in place.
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
    public class FormReport : IKey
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
        public String ReportName
            {
            get;
            set;
            }
        [DataMember]
        public Int32 CategoryOid
            {
            get;
            set;
            }
        [DataMember]
        public String CategoryName
            {
            get;
            set;
            }
        /// <summary>
        /// BuiltIn, Enabled, Executable and IsInplaceReport are independent flags, and the class
        /// enforces no combination of them.
        /// </summary>
        [DataMember]
        public Boolean BuiltIn
            {
            get;
            set;
            }
        [DataMember]
        public Boolean Enabled
            {
            get;
            set;
            }
        [DataMember]
        public Boolean Executable
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsInplaceReport
            {
            get;
            set;
            }
        [DataMember]
        public String DataType
            {
            get;
            set;
            }
        [DataMember]
        public Int32 QueryFilter
            {
            get;
            set;
            }
        [DataMember]
        public Int32 ReportParameter
            {
            get;
            set;
            }
        /// <summary>
        /// ParameterData is plain text; this class neither parses nor checks it.
        /// </summary>
        [DataMember]
        public String ParameterData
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
