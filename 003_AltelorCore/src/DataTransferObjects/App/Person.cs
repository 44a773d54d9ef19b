/*
 * A contact person belonging to a Card, with phone, mobile, fax and email details and a set of
 * role flags. Name and EmailAddress compare without regard to ASCII case, and the record is stored
 * with a supplied Oid rather than a generated one.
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
    public class Person : IKey
        {
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String Name
            {
            get;
            set;
            }
        [DataMember]
        public String JobDescription
            {
            get;
            set;
            }
        [DataMember]
        public String Phone
            {
            get;
            set;
            }
        [DataMember]
        public String Mobile
            {
            get;
            set;
            }
        [DataMember]
        public String Fax
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String EmailAddress
            {
            get;
            set;
            }
        /// <summary>
        /// Holds the owning Card's Oid. It has no index, so finding all the contacts of one card
        /// scans the table.
        /// </summary>
        [DataMember]
        public Int32 Card
            {
            get;
            set;
            }
        /// <summary>
        /// The role flags from IsPrimaryContact to IsSales are independent, so a person may hold
        /// several roles, and nothing here limits a card to one primary contact.
        /// </summary>
        [DataMember]
        public Boolean IsPrimaryContact
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsAccountReceivable
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsService
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsManagement
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsPurchasingOfficer
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsAccountPayable
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsSales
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
