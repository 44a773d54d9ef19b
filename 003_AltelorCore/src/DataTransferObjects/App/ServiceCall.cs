/*
 * A service call assigned to a technician: its service order and call numbers, type, date and
 * status, the customer, machine and product it concerns, the contact and site address copied onto
 * it, the fault, and the customer's sign-off. Activities and meter counts travel with it but are
 * stored in their own tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class ServiceCall : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public int ServiceOrderTransactionNumber { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }

        [DataMember]
        public string TransactionType { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public TransactionStatus Status { get; set; }

        /// <summary>
        /// The customer card's ServerOid, not its local Oid.
        /// </summary>
        [Column("Customer")]
        [DataMember(Name="Customer")]
        public int CustomerOid { get; set; }

        [Column("Machine")]
        [DataMember(Name="Machine")]
        public int MachineOid { get; set; }

        [Column("Product")]
        [DataMember(Name="Product")]
        public int ProductOid { get; set; }

        [Column("AssignedTo")]
        [DataMember(Name="AssignedTo")]
        public int AssignedToOid { get; set; }

        [DataMember]
        public string ContactName { get; set; }

        [DataMember]
        public string ContractName { get; set; }

        [DataMember]
        public string CustomerPhone { get; set; }

        [DataMember]
        public string EmailAddress { get; set; }

        [DataMember]
        public string CustomerAddressName { get; set; }

        [DataMember]
        public string CustomerAddressStreet1 { get; set; }

        [DataMember]
        public string CustomerAddressStreet2 { get; set; }

        [DataMember]
        public string CustomerAddressStreet3 { get; set; }

        [DataMember]
        public string CustomerAddressStreet4 { get; set; }

        [DataMember]
        public string CustomerAddressSuburbName { get; set; }

        [DataMember]
        public string FaultDescription { get; set; }

        [DataMember]
        public string FmAuditId { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public byte[] Signature { get; set; }

        [DataMember]
        public string SignedBy { get; set; }

        [DataMember]
        [Ignore]
        public List<ServiceCallActivity> Activities { get; set; }

        [DataMember]
        [Ignore]
        public List<ServiceCallMeterCount> MeterCounts { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Card Customer { get; set; }

        [Ignore]
        public Machine Machine { get; set; }

        [Ignore]
        public Product Product { get; set; }

        [Ignore]
        public User AssignedTo { get; set; }

        #endregion

        #region Derived Properties

        /// <summary>
        /// The street lines and suburb that are set, one per line.
        /// </summary>
        [Ignore]
        public string CustomerAddressDisplay => string.Join("\n", new[] { CustomerAddressStreet1, CustomerAddressStreet2,
            CustomerAddressStreet3, CustomerAddressStreet4, CustomerAddressSuburbName }.Where(s => !string.IsNullOrEmpty(s)));

        #endregion

    }

}
