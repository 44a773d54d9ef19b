/*
 * A stock location code within a site, with its zone, description and supply type, stored with a
 * supplied Oid. NOCASE on Code makes lookups ignore ASCII letter case.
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
    public class Location : IKey
        {
        /// <summary>
        /// Site starts at -1 for a newly built Location. A deserialized Location does not run this
        /// constructor, so it takes Site from the data, or 0 if Site is absent.
        /// </summary>
        public Location ( )
            {
            this.Site = -1;
            }

        [Collation("NOCASE")]
        [DataMember]
        public String Code
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Site
            {
            get;
            set;
            }
        [DataMember]
        public String LocationZone
            {
            get;
            set;
            }
        [DataMember]
        public String Description
            {
            get;
            set;
            }
        [DataMember]
        public SupplyType SupplyType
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
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        }
    }
