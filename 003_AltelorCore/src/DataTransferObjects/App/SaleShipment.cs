/*
 * Heads a sale shipment to be picked on the device: number, date, status, picking status and
 * priority, the customer and delivery details copied onto it, the picker and the user who entered
 * it, consignment details and shipped totals. Its lines travel with it in Lines but are stored as
 * SaleShipmentLine rows pointing back through SaleShipmentOid.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.App {
    [Serializable()]
    [DataContract]
    public class SaleShipment : IKey {

        #region Column Properties

        [DataMember]
        [PrimaryKey, Unique]
        public int Oid { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }

        [DataMember]
        public SaleShipmentStatus Status { get; set; }

        [DataMember]
        public PickingStatus PickingStatus { get; set; }

        [DataMember]
        public PriorityType PriorityType { get; set; }

        /// <summary>
        /// The customer card's ServerOid, not its local Oid.
        /// </summary>
        [Column("Customer")]
        [DataMember(Name="Customer")]
        public int? CustomerOid { get; set; }

        [DataMember]
        public string CustomerName { get; set; }

        [DataMember]
        public string CustomerOrder { get; set; }

        [DataMember]
        public string CustomerPhone { get; set; }

        [DataMember]
        public string CustomerFax { get; set; }

        [DataMember]
        public string CustomerAddressStreet1 { get; set; }

        [DataMember]
        public string CustomerAddressStreet2 { get; set; }

        [DataMember]
        public string CustomerAddressStreet3 { get; set; }

        [DataMember]
        public string CustomerAddressStreet4 { get; set; }

        [DataMember]
        public string CustomerAddressSuburb { get; set; }

        [DataMember]
        public string CustomerAddressState { get; set; }

        [DataMember]
        public string CustomerAddressPostCode { get; set; }

        [Column("Picker")]
        [DataMember(Name="Picker")]
        public int? PickerOid { get; set; }

        [Column("EnteredBy")]
        [DataMember(Name="EnteredBy")]
        public int? EnteredByOid { get; set; }

        [DataMember]
        public string CarrierCode { get; set; }

        [DataMember]
        public int ConsignmentItems { get; set; }

        [DataMember]
        public string ConsignmentNote { get; set; }

        [DataMember]
        public bool PaidOrder { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public decimal TaxValueShipped { get; set; }

        [DataMember]
        public decimal ValueIncTaxShipped { get; set; }

        [DataMember]
        [Ignore]
        public List<SaleShipmentLine> Lines { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        #endregion

        #region Extended Properties

        [Ignore]
        public Card Customer { get; set; }

        [Ignore]
        public User Picker { get; set; }

        [Ignore]
        public User EnteredBy { get; set; }

        #endregion

        #region Derived Properties

        [Ignore]
        public string TransactionDisplay => $"SALSHP # {TransactionNumber}";

        [Ignore]
        public string StatusDisplay => Status.ToString();

        [Ignore]
        public string PickingStatusDisplay => PickingStatus.ToString();

        /// <summary>
        /// Drops the ordering prefix of the enum name, so _3High shows as High.
        /// </summary>
        [Ignore]
        public string PriorityTypeDisplay => PriorityType.ToString().Substring(2);

        #endregion

    }

}
