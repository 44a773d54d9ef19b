/*
 * Holds one gift registry: a header with status, site, event, up to two registrants, three phone
 * numbers and a four-line delivery address, plus the wanted items as GiftRegistryLine entries.
 * Every member is a settable property with no checks, so any mix of filled and empty fields is
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class GiftRegistry
    {
        [DataMember]
        public int Oid { get; set; }

        /// <summary>
        /// A uint, so transaction numbers can never be negative, and an unset number reads 0.
        /// </summary>
        [DataMember]
        public uint TransactionNumber { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string SiteID { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string EventType { get; set; }
        
        /// <summary>
        /// Not nullable, so a registry with no event date reads DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EventDate { get; set; }
        
        [DataMember]
        public string Registrant1FirstName { get; set; }

        [DataMember]
        public string Registrant1Surname { get; set; }

        [DataMember]
        public string Registrant2FirstName { get; set; }

        [DataMember]
        public string Registrant2Surname { get; set; }
        
        [DataMember]
        public string Phone1 { get; set; }
        
        [DataMember]
        public string Phone2 { get; set; }
        
        [DataMember]
        public string Phone3 { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string DeliveryAddressStreet1 { get; set; }

        [DataMember]
        public string DeliveryAddressStreet2 { get; set; }

        [DataMember]
        public string DeliveryAddressStreet3 { get; set; }

        [DataMember]
        public string DeliveryAddressStreet4 { get; set; }

        [DataMember]
        public string DeliveryAddressSuburb { get; set; }

        [DataMember]
        public string DeliveryAddressState { get; set; }

        [DataMember]
        public string DeliveryAddressPostCode { get; set; }

        /// <summary>
        /// The class never creates this list, so it is null until a caller assigns one, and readers
        /// must allow for null as well as for an empty list.
        /// </summary>
        [DataMember]
        public List<GiftRegistryLine> GiftRegistryLines { get; set; }
    }
}
