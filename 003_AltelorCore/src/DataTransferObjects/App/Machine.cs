/*
 * A serviced machine placed with a customer. It holds its identifier, status and service dates,
 * and the keys of its product, customer, address, contact, user, territory and market segment. Its
 * Meter records travel with it in transfer, but they are stored separately and point back through
 * their own Machine key.
 */
using Altelor.Core;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App
    {

    [Serializable]
    [DataContract]
    public class Machine : IKey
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
        public String MachineID
            {
            get;
            set;
            }
        [DataMember]
        public String Name
            {
            get;
            set;
            }
        [DataMember]
        public MachineStatus Status
            {
            get;
            set;
            }
        /// <summary>
        /// StartDate and EndDate are plain DateTime values; an unset one is DateTime.MinValue, and
        /// nothing here checks the order between them.
        /// </summary>
        [DataMember]
        public DateTime StartDate
            {
            get;
            set;
            }
        [DataMember]
        public DateTime EndDate
            {
            get;
            set;
            }
        /// <summary>
        /// These Int32 fields hold the Oids of other records, not the records themselves, and
        /// nothing here checks that those records exist.
        /// </summary>
        [DataMember]
        public Int32 Product
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Customer
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Address
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerReference
            {
            get;
            set;
            }
        [DataMember]
        public Int32 ContactPerson
            {
            get;
            set;
            }
        [DataMember]
        public Int32 User
            {
            get;
            set;
            }
        [DataMember]
        public Int32 Territory
            {
            get;
            set;
            }
        [DataMember]
        public Int32 MarketSegment
            {
            get;
            set;
            }
        /// <summary>
        /// Serialized with the machine but left out of the table by Ignore, so after a database
        /// load it is null until it is filled in.
        /// </summary>
        [Ignore]
        [DataMember]
        public List<Meter> Meters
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
