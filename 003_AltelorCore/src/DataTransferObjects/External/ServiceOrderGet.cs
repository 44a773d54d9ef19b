/*
 * Service order as returned by a search. It has the same site, customer, address, note, line and
 * tender members as the create payload, plus shipped and invoiced flags, a due date, the
 * assignee's name and the order's service calls. No member is required on deserialization: DateDue
 * leaves IsRequired unset, and it defaults to false like the explicit ones, so absent members keep
 * their defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class ServiceOrderGet
    {
        [DataMember(IsRequired = false)]
        public string SiteID { get; set; }

        /// <summary>
        /// As a non-nullable ulong, a missing order number reads as 0.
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

        /// <summary>
        /// Address split across four street lines, then suburb and post code.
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
        /// Nullable flags, so null tells an unsent value apart from false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool? FullyShipped { get; set; }

        [DataMember(IsRequired = false)]
        public bool? FullyInvoiced { get; set; }

        /// <summary>
        /// Non-nullable, so a missing due date becomes DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime DateDue { get; set; }

        [DataMember(IsRequired = false)]
        public string WorkflowStatusName { get; set; }

        [DataMember(IsRequired = false)]
        public string OrderTypeName { get; set; }

        [DataMember(IsRequired = false)]
        public string AssignedToName { get; set; }

        /// <summary>
        /// Each call holds its own activities and meter counts, and each activity holds its parts,
        /// giving order, call, activity and part levels.
        /// </summary>
        [DataMember(IsRequired = false)]
        public IList<ServiceOrderCall> ServiceCalls { get; set; }
    }
}
