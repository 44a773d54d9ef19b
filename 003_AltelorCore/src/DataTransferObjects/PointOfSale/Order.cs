/*
 * Holds a customer order: customer and delivery details, operator, price level, the lines ordered,
 * the payments taken, status, cancellation fee and finalisation. Unlike LayBy, its notes are full
 * Note records rather than strings, and its TransactionType is a string rather than an enum. New
 * instances carry -1 keys until the server assigns real ones. Lines and Payments start null.
 */
using System;
using System.Collections.Generic;
using Altelor.Core.Portable.Enumerations;
using Altelor.Core.Interface;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Order")]
    public class Order : ICompositeKey
    {
        public Order()
        {
            // -1 is used to indicate this object has not been added to the server
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int? SiteOid { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public TransactionStatus Status { get; set; }
        [DataMember]
        public decimal CancellationFee { get; set; }
        [DataMember]
        public Card Customer { get; set; }
        [DataMember]
        public string ContactName { get; set; }
        [DataMember]
        public string CustomerPhone { get; set; }
        [DataMember]
        public string CustomerAddressStreet1 { get; set; }
        [DataMember]
        public string CustomerAddressStreet2 { get; set; }
        [DataMember]
        public string CustomerAddressStreet3 { get; set; }
        [DataMember]
        public string CustomerAddressStreet4 { get; set; }
        [DataMember]
        public Suburb CustomerAddressSuburb { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public string OperatorName { get; set; }



        [DataMember]
        public PriceLevel PriceLevel { get; set; }
        [DataMember]
        public GiftRegistry GiftRegistry { get; set; }
        [DataMember]
        public DateTime? FinalisationDate { get; set; }
        [DataMember]
        public Shift FinalisationShift { get; set; }
        /// <summary>
        /// Each note is a composite-key record in its own right, so a new note sent with an order
        /// carries its own -1 keys, independent of the order's keys.
        /// </summary>
        [DataMember]
        public Note InternalNote { get; set; }
        [DataMember]
        public Note ExternalNote { get; set; }

        [DataMember]
        public Sale CancellationSale { get; set; }

        [DataMember]
        public List<ProductLine> Lines { get; set; }
        /// <summary>
        /// Each OrderPayment points back to its Order. Unless the serializer preserves object
        /// references, sending both sides of that link forms a cycle that serialization rejects.
        /// </summary>
        [DataMember]
        public List<OrderPayment> Payments { get; set; }


        /// <summary>
        /// Deletion is flagged rather than removed, so a deleted order is still sent with IsDeleted
        /// true.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }

    }
}
