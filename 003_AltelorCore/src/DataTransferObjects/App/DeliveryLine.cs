/*
 * One stop on a delivery. It holds the shipment it covers, the customer's address and phone
 * details, and what happened on arrival: whether it was delivered, who accepted it, the
 * coordinates and the captured signature. Lines are stored in their own table and tied to a
 * Delivery by DeliveryOid. The computed CustomerAddressDisplayName joins the address parts into
 * one printable block.
 */
using Altelor.Core;
using Altelor.Core.Enumerations;
using Altelor.Core.Portable.Enumerations;
using SQLite;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Altelor.Core.DataTransferObjects.App
    {
    [Serializable]
    [DataContract]
    public class DeliveryLine : IKey
        {
        [DataMember]
        [PrimaryKey]
        [Unique]
        public Int32 Oid
            {
            get;
            set;
            }
        /// <summary>
        /// Named Delivery both in the serialized contract and as the column. The property is called
        /// DeliveryOid so that the name Delivery is free for the unstored object reference below.
        /// </summary>
        [DataMember(Name = "Delivery")]
        [Column("Delivery")]
        public Int32 DeliveryOid
            {
            get;
            set;
            }
        [DataMember]
        public DateTime DeliveryDate
            {
            get;
            set;
            }
        [DataMember]
        public Int32 SaleShipmentTransactionNumber
            {
            get;
            set;
            }
        [DataMember]
        public DateTime SaleShipmentDate
            {
            get;
            set;
            }
        [DataMember]
        public DateTime DeliveryLineDate
            {
            get;
            set;
            }
        [DataMember]
        public Int32 ConsignmentItems
            {
            get;
            set;
            }
        [DataMember]
        public Int32 SaleShipment
            {
            get;
            set;
            }
        [Collation("NOCASE")]
        [DataMember]
        public String ContactName
            {
            get;
            set;
            }
        /// <summary>
        /// The seven address parts feed CustomerAddressDisplayName, which skips any part that is
        /// null or empty.
        /// </summary>
        [DataMember]
        public String CustomerAddressStreet1
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerAddressStreet2
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerAddressStreet3
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerAddressStreet4
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerAddressSuburb
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerAddressState
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerAddressPostCode
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerPhone
            {
            get;
            set;
            }
        [DataMember]
        public String CustomerFax
            {
            get;
            set;
            }
        [DataMember]
        public Boolean IsDelivered
            {
            get;
            set;
            }
        [DataMember]
        public String Notes
            {
            get;
            set;
            }
        [DataMember]
        public Double Latitude
            {
            get;
            set;
            }
        [DataMember]
        public Double Longitude
            {
            get;
            set;
            }
        [DataMember]
        public String SignatureFileName
            {
            get;
            set;
            }
        /// <summary>
        /// SQLite-net stores a Byte[] as a blob column, and the serializer sends the whole array,
        /// so the signature travels inside the record with SignatureFileName beside it.
        /// </summary>
        [DataMember]
        public Byte[] Signature
            {
            get;
            set;
            }
        [DataMember]
        public String DeliverToName
            {
            get;
            set;
            }
        [DataMember]
        public String AcceptedBy
            {
            get;
            set;
            }
        [DataMember]
        public Int32 LineNumber 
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
        /// <summary>
        /// Neither stored nor serialized, so it is null until other code sets it to the parent
        /// delivery.
        /// </summary>
        [Ignore]
        public Delivery Delivery
            {
            get;
            set;
            }
        /// <summary>
        /// Worked out on every read and neither stored nor serialized. Each street line ends with a
        /// line break, and suburb, state and post code then share a final line.
        /// </summary>
        [Ignore]
        public String CustomerAddressDisplayName
            {
            get
                {
                StringBuilder displayName = new StringBuilder();

                if ( !String.IsNullOrEmpty(this.CustomerAddressStreet1) )
                    {
                    displayName.AppendLine(this.CustomerAddressStreet1);
                    }
                if ( !String.IsNullOrEmpty(this.CustomerAddressStreet2) )
                    {
                    displayName.AppendLine(this.CustomerAddressStreet2);
                    }
                if ( !String.IsNullOrEmpty(this.CustomerAddressStreet3) )
                    {
                    displayName.AppendLine(this.CustomerAddressStreet3);
                    }
                if ( !String.IsNullOrEmpty(this.CustomerAddressStreet4) )
                    {
                    displayName.AppendLine(this.CustomerAddressStreet4);
                    }
                if ( !String.IsNullOrEmpty(this.CustomerAddressSuburb) )
                    {
                    // Suburb starts the last line with no separator, because the line breaks after
                    // the street lines already set it apart.
                    displayName.Append(this.CustomerAddressSuburb);
                    }
                // The comma is written whenever a state exists, even when suburb is empty, so a
                // final line without a suburb begins with ", ".
                if ( !String.IsNullOrEmpty(this.CustomerAddressState) )
                    {
                    displayName.Append(", ").Append(this.CustomerAddressState);
                    }
                // For example, Street1 "1 High St", Suburb "Oakdale", State "VIC" and PostCode
                // "3000", with the other parts empty, give "1 High St", a line break, then
                // "Oakdale, VIC 3000".
                if ( !String.IsNullOrEmpty(this.CustomerAddressPostCode) )
                    {
                    displayName.Append(" ").Append(this.CustomerAddressPostCode);
                    }
                // With every part empty the result is an empty string. When only street parts are
                // set, the text ends with a line break.
                return displayName.ToString();
                }
            }
        }
    }
