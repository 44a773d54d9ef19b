/*
 * A contact record that can be customer, supplier and manufacturer at once through three
 * independent flags, carrying its people, addresses, credit limit, price level, custom fields and
 * favourite products. Its collections start null; only Oid gets a value on construction.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class Card
    {
        /// <summary>
        /// Sets Oid to -1 instead of 0 for cards built in code; DataContractSerializer does not run
        /// constructors when deserializing, so a received card holds whatever Oid the message
        /// carries.
        /// </summary>
        public Card()
        {
            Oid = -1;
        }

        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string CardID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsCustomer { get; set; }

        [DataMember]
        public bool IsSupplier { get; set; }

        [DataMember]
        public bool IsManufacturer { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string Abn { get; set; }

        [DataMember]
        public List<Person> People { get; set; }

        [DataMember]
        public List<Address> Addresses { get; set; }

        [DataMember]
        public decimal CustomerCreditLimit { get; set; }

        [DataMember]
        public string PriceLevel { get; set; }

        [DataMember]
        public string CardType { get; set; }

        [DataMember]
        public string CardStatus { get; set; }

        /// <summary>
        /// Custom field names are dictionary keys, so each name can appear at most once per card.
        /// </summary>
        [DataMember]
        public IDictionary<string, string> CustomFields { get; set; }

        [DataMember]
        public string Site { get; set; }

        /// <summary>
        /// Maps a string key to a decimal amount for each favourite product.
        /// </summary>
        [DataMember]
        public IDictionary<string, decimal> FavouriteProducts { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }
    }
}
