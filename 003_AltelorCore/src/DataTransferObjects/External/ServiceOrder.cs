/*
 * Service order header with the same customer, address, carrier, notes and flag shape as
 * SaleOrder, without an email address and with a fault description added. Lines and tenders are
 * typed as IList rather than List. No member is required. Date is nullable here, so an omitted
 * date stays null, while DateDue is not nullable and reads as DateTime.MinValue when absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    /// <summary>
    /// Opt-in contract: only [DataMember] properties are written. With no Order set they are
    /// written alphabetically by name, so CustomerAddressPostCode comes before
    /// CustomerAddressStreet1.
    /// </summary>
    [DataContract]
    public class ServiceOrder
    {
        #region Properties

        [DataMember(IsRequired = false)]
        public string SiteID { get; set; }

        /// <summary>
        /// A ulong, like SaleOrder, not a uint like SaleShipment.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ulong OrderNumber { get; set; }

        [DataMember(IsRequired = false)]
        public DateTime? Date { get; set; }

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

        [DataMember(IsRequired = false)]
        public string CustomerFax { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerPhone { get; set; }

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

        /// <summary>
        /// Service-only field with no SaleOrder counterpart.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string FaultDescription { get; set; }

        [DataMember(IsRequired = false)]
        public IList<ServiceOrderLine> OrderLines { get; set; }

        [DataMember(IsRequired = false)]
        public IList<OrderTender> OrderTenders { get; set; }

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
