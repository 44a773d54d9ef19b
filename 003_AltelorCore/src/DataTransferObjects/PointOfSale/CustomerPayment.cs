/*
 * Records money paid to or received from a customer Card. It holds the date and site, the
 * transaction type and number, tender, shift and operator references, the amount and surcharge,
 * and payee and reference details, all under the shared three-part key.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// Represents money transferred to or received from <see cref="Card"/>'s.
    /// </summary>
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/CustomerPayment"), Serializable]
    public class CustomerPayment : ICompositeKey, IShiftObject
    {
        /// <summary>
        /// The key parts start at -1, as in the other keyed models; deserialization bypasses this
        /// constructor.
        /// </summary>
        public CustomerPayment()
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
        public DateTime Date { get; set; } = default;
        /// <summary>
        /// SiteOid, TenderOid and OperatorOid are nullable Oids that default to null. Customer and
        /// Shift are whole objects with no initializer, so they may also be null.
        /// </summary>
        [DataMember]
        public int? SiteOid { get; set; } = default;
        [DataMember]
        public TransactionType TransactionType { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public Card Customer { get; set; }
        [DataMember]
        public int? TenderOid { get; set; } = default;
        [DataMember]
        public Shift Shift { get; set; }
        [DataMember]
        public int? OperatorOid { get; set; } = default;
        [DataMember]
        public bool IsDeleted { get; set; } = default;
        /// <summary>
        /// Value and Surcharge are separate decimals, both 0 until set, and nothing here adds one
        /// to the other.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; } = default;
        [DataMember]
        public string PayeeName { get; set; } = default;
        [DataMember]
        public string PaymentReference { get; set; } = default;
        [DataMember]
        public int? BsbNumber { get; set; } = default;
        [DataMember]
        public string ReferenceNumber { get; set; } = default;
        [DataMember]
        public decimal Surcharge { get; set; } = default;

        #endregion
    }
}
