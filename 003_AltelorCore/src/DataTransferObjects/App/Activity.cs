/*
 * Activity record with a case number, date, communication method, notes and completion flag,
 * stored locally by SQLite-net and exchanged as a data contract.
 */
using System;
using SQLite;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App
{
    [Serializable()]
    [DataContract]
    public class Activity : IKey
    {
        [DataMember]
        public int Case { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public Altelor.Core.Portable.Enumerations.CommunicationMethod CommunicationMethod { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public bool Completed { get; set; }

        /// <summary>
        /// Ignore keeps IsDeleted out of the SQLite table while it still travels as a data member,
        /// so after a save and reload it reads as false.
        /// </summary>
        [DataMember]
        [Ignore]
        public bool IsDeleted { get; set; }
        #region Primary Key
        [DataMember]
        [PrimaryKey]
        [Unique]
        public int Oid { get; set; }
        #endregion
    }
}
