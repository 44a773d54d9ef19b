/*
 * A staff member as the app knows them: user name, full name, site and the role flags that decide
 * which menus they see. ServerOid is the key other records use to point at the user.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class User : IKey {

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public int ServerOid { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// The site the user works at, which the app treats as the current site.
        /// </summary>
        [Column("Site")]
        [DataMember(Name="Site")]
        public int SiteOid { get; set; }

        [DataMember]
        public bool IsDriver { get; set; }

        [DataMember]
        public bool IsStorePerson { get; set; }

        [DataMember]
        public bool IsTechnician { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

    }

}
