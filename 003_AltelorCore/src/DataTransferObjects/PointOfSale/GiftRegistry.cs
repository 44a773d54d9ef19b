/*
 * Holds a gift registry: the products to be bought for one event, kept as a list of lines. It also
 * records the registrants' names, phone and email contacts, an inline mailing address, the
 * operator and the last modification time. The registry carries the shared three-part key plus a
 * site, a date and a transaction number.
 */
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// Represents a selection of <see cref="Product"/>'s intended to be purchased in full, anticipated for a single event.
    /// </summary>
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/GiftRegistry"), Serializable]
    public class GiftRegistry : ICompositeKey
    {
        /// <summary>
        /// The constructor sets only the key parts to -1. Lines has no initializer, so a new
        /// registry has a null line list until one is assigned.
        /// </summary>
        public GiftRegistry()
        {
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }
        #region Properties

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        /// <summary>
        /// TransactionNumber is unsigned, like the numbers in the save and complete responses, so
        /// it cannot hold a negative value.
        /// </summary>
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; } = default;
        [DataMember]
        public string EventType { get; set; } = default;
        /// <summary>
        /// Date, EventDate and LastModified all default to DateTime.MinValue, so an unset date
        /// shows as that minimum rather than as null.
        /// </summary>
        [DataMember]
        public DateTime EventDate { get; set; } = default;
        /// <summary>
        /// Two registrants are held as fixed first-name and surname pairs, and the fields for the
        /// second registrant stay null unless they are set.
        /// </summary>
        [DataMember]
        public string Registrant1FirstName { get; set; } = default;
        [DataMember]
        public string Registrant1Surname { get; set; } = default;
        [DataMember]
        public string Registrant2FirstName { get; set; } = default;
        [DataMember]
        public string Registrant2Surname { get; set; } = default;
        [DataMember]
        public string Phone1 { get; set; } = default;
        [DataMember]
        public string Phone2 { get; set; } = default;
        [DataMember]
        public string Phone3 { get; set; } = default;
        [DataMember]
        public string EmailAddress { get; set; } = default;
        /// <summary>
        /// The mailing address is stored inline as four street lines and a suburb Oid, following
        /// the layout of Address rather than referencing an Address.
        /// </summary>
        [DataMember]
        public string MailingAddressStreet1 { get; set; } = default;
        [DataMember]
        public string MailingAddressStreet2 { get; set; } = default;
        [DataMember]
        public string MailingAddressStreet3 { get; set; } = default;
        [DataMember]
        public string MailingAddressStreet4 { get; set; } = default;
        [DataMember]
        public int? MailingSuburbOid { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public string OperatorName { get; set; } = default;
        [DataMember]
        public DateTime LastModified { get; set; } = default;

        [DataMember]
        public List<GiftRegistryLine> Lines { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; } = default;
        #endregion
    }
}
