/*
 * Sale order header exchanged with outside systems: site, customer contact and address, carrier,
 * notes, its lines and tenders, and shipped and invoiced flags. No member is required, so a
 * message may omit any of them. An omitted string or list reads as null, and an omitted number or
 * date reads as its default, such as zero or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    /// <summary>
    /// [DataContract] makes serialization opt-in, so only [DataMember] properties are written.
    /// Members without an Order are written first, in alphabetical order, and then those with an
    /// Order. CustomerFax (Order = 7) is therefore written last, after DateDue and the rest.
    /// </summary>
    [DataContract]
    public class SaleOrder
    {
        #region Properties

        [DataMember(IsRequired = false)]
        public string SiteID { get; set; }

        /// <summary>
        /// A ulong, wider than the uint order numbers on SaleShipment and SaleBackOrderLine.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ulong OrderNumber { get; set; }

        [DataMember(IsRequired = false)]
        public DateTime Date { get; set; }

        [DataMember(IsRequired = false)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerID { get; set; }

        [DataMember(IsRequired = false)]
        public string MachineID { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerOrder { get; set; }

        [DataMember(IsRequired = false, Order = 7)]
        public string CustomerFax { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerPhone { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerEmailAddress { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerAddressStreet1 { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerAddressStreet2 { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerAddressStreet3 { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerAddressStreet4 { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerAddressSuburbName { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerAddressPostCode { get; set; }

        [DataMember(IsRequired = false)]
        public string ContactName { get; set; }

        [DataMember(IsRequired = false)]
        public string Carrier { get; set; }

        [DataMember(IsRequired = false)]
        public string InternalNotes { get; set; }

        [DataMember(IsRequired = false)]
        public string ExternalNotes { get; set; }

        [DataMember(IsRequired = false)]
        public List<SaleOrderLine> OrderLines { get; set; }

        [DataMember(IsRequired = false)]
        public List<OrderTender> OrderTenders { get; set; }

        /// <summary>
        /// Nullable so an absent flag stays null rather than reading as false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool? FullyShipped { get; set; }

        [DataMember(IsRequired = false)]
        public bool? FullyInvoiced { get; set; }

        [DataMember]
        public DateTime DateDue { get; set; }

        #endregion
    }
}
