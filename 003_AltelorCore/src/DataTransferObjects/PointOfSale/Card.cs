/*
 * Describes a customer or supplier record exchanged with the front end. It holds the key parts,
 * identifying strings, optional card type and price level references, the shift it belongs to,
 * lists of addresses and people, a deleted flag, and creator and last-update details.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// Represents a customer or supplier. Provides a central reference for identifying people and organisations across a number of transactions and workflows
    /// </summary>
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Card"), Serializable]
    public class Card : ICompositeKey, IShiftObject
    {
        /// <summary>
        /// Field initializers run first and set both lists to null, then this body replaces them
        /// with empty lists and sets the key parts to -1. A deserialized card skips both steps, so
        /// its lists hold whatever the payload sent.
        /// </summary>
        public Card()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
            Addresses = new List<Address>();
            People = new List<Person>();
        }

        #region Properties

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        /// <summary>
        /// A unique identification string for this Card
        /// </summary>
        [DataMember]
        public string CardID { get; set; } = default;
        [DataMember]
        public string Name { get; set; } = default;
        [DataMember]
        public int? CardTypeOid { get; set; } = default;
        /// <summary>
        /// CardTypeOid and PriceLevelOid are nullable, so null means no reference is set, which is
        /// distinct from Oid 0.
        /// </summary>
        [DataMember]
        public int? PriceLevelOid { get; set; } = default;
        [DataMember]
        public string ReferenceNumber { get; set; } = default;
        [DataMember]
        public Shift Shift { get; set; }

        /// <summary>
        /// A card built with new starts with an empty Addresses list. The list is null only on a
        /// deserialized card whose payload omits the member.
        /// </summary>
        [DataMember]
        public List<Address> Addresses { get; set; } = default;
        [DataMember]
        public bool IsDeleted { get; set; } = default;
        [DataMember]
        public List<Person> People { get; set; } = default;
        [DataMember]
        public int CreatedBy { get; set; }
        [DataMember]
        public DateTime LastUpdated { get; set; }

        #endregion
    }
}
