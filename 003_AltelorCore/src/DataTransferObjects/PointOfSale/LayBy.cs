/*
 * Holds a lay-by: customer and delivery details, price level, the lines being held, the payments
 * made against it, its status and its finalisation. It implements both the composite-key and shift
 * interfaces. It therefore carries the three -1 keys until the server assigns them, and it is tied
 * to the Shift it was taken in. Lines and Payments start null.
 */
using Altelor.Core.Portable.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// No Namespace is given, so the contract namespace is derived from the CLR namespace and
    /// moving the class changes its wire identity. Member names come from property names, so
    /// renaming a property also changes the contract.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LayBy : ICompositeKey, IShiftObject
    {
        public LayBy()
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
        public int? SiteOid { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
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
        public PriceLevel PriceLevel { get; set; }
        [DataMember]
        public Sale CancellationSale { get; set; }
        [DataMember]
        public GiftRegistry GiftRegistry { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; }
        [DataMember]
        public Shift Shift { get; set; }



        [DataMember]
        public List<ProductLine> Lines { get; set; }
        /// <summary>
        /// Each LayByPayment refers back to its LayBy. Unless the serializer preserves object
        /// references, a payment whose LayBy points at this instance forms a cycle that
        /// serialization rejects.
        /// </summary>
        [DataMember]
        public List<LayByPayment> Payments { get; set; }
        [DataMember]
        public TransactionStatus Status { get; set; }




        

        [DataMember]
        public DateTime? FinalisationDate { get; set; }
        [DataMember]
        public Shift FinalisationShift { get; set; }


        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public DateTime ExpiryDate { get; set; }


        [DataMember]
        public string InternalNote { get; set; }
        [DataMember]
        public string ExternalNote { get; set; }
        [DataMember]
        public string CustomerEmailAddress { get; set; }
    }
}
