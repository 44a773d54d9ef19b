/*
 * Address record stored locally by SQLite-net and exchanged as a data contract, holding names,
 * four street lines, suburb, state, postcode, role flags, a card link, travel time settings, notes
 * and a deletion flag.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
{
    [Serializable()]
    [DataContract]
    public class Address : IKey
    {
        #region Primary Key
        /// <summary>
        /// Oid is the table's primary key, and Unique also adds a unique constraint, so two stored
        /// addresses cannot share one Oid.
        /// </summary>
        [DataMember]
        [PrimaryKey]
        [Unique]
        public int Oid { get; set; }
        #endregion

        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Street1 { get; set; }
        [DataMember]
        public string Street2 { get; set; }
        [DataMember]
        public string Street3 { get; set; }
        [DataMember]
        public string Street4 { get; set; }
        [DataMember]
        public string Suburb { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public bool IsPostal { get; set; }
        [DataMember]
        public bool IsDelivery { get; set; }
        [DataMember]
        public bool IsPhysical { get; set; }

        /// <summary>
        /// Indexed gives the Card column an index, so looking up a card's addresses does not need a
        /// full table scan.
        /// </summary>
        [DataMember]
        [Indexed]
        public int Card { get; set; }

        [DataMember]
        public bool IsAccounts { get; set; }
        [DataMember]
        public int TravelTimeMinutes { get; set; }
        [DataMember]
        public bool ChargeTravelTime { get; set; }
		[DataMember]
		public string Notes { get; set; }
        /// <summary>
        /// Unlike Activity's IsDeleted, this one is not ignored, so it is stored as a column.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
