/*
 * Payload for creating a service order: site, order number, date and currency, then the customer's
 * ID, name, order, phone, fax and address. It also holds the machine, contact, carrier, notes,
 * fault and repair descriptions, order lines and tenders, and workflow status and order type by
 * name. Every member is marked IsRequired = false, so a payload missing any of them still
 * deserializes and that member keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class ServiceOrderCreate
    {
        [DataMember(IsRequired = false)]
        public string SiteID { get; set; }

        /// <summary>
        /// As a non-nullable ulong, an absent order number deserializes as 0, not null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ulong OrderNumber { get; set; }

        /// <summary>
        /// Nullable, so a missing date stays null instead of becoming DateTime.MinValue.
        /// </summary>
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

        /// <summary>
        /// The street address is split over four lines, followed by suburb and post code.
        /// </summary>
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
        public string FaultDescription { get; set; }

        [DataMember(IsRequired = false)]
        public string RepairDescription { get; set; }
        
        [DataMember(IsRequired = false)]
        public IList<ServiceOrderLine> OrderLines { get; set; }

        [DataMember(IsRequired = false)]
        public IList<OrderTender> OrderTenders { get; set; }

        /// <summary>
        /// Workflow status and order type travel as name strings.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string WorkflowStatusName { get; set; }

        [DataMember(IsRequired = false)]
        public string OrderTypeName { get; set; }
    }
}
