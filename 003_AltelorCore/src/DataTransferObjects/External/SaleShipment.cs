/*
 * Shipment of a sale order exchanged with outside systems: customer and address details, notes and
 * the shipped lines. Unlike SaleOrder, CustomerID, CustomerOrder and ShipmentLines are required,
 * so a message lacking any of them fails to deserialize with a SerializationException. There is no
 * email, carrier, tender or shipped/invoiced flag here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [DataContract]
    public class SaleShipment
    {
        #region Properties

        [DataMember(IsRequired = false)]
        public string SiteID { get; set; }

        /// <summary>
        /// This is a uint, so a SaleOrder number above 4,294,967,295 does not fit here.
        /// </summary>
        [DataMember(IsRequired = false)]
        public uint OrderNumber { get; set; }

        /// <summary>
        /// Not nullable, so an omitted date reads as DateTime.MinValue.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime Date { get; set; }

        [DataMember(IsRequired = false)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerID { get; set; }

        [DataMember(IsRequired = false)]
        public string MachineID { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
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
        public string InternalNotes { get; set; }

        [DataMember(IsRequired = false)]
        public string ExternalNotes { get; set; }

        /// <summary>
        /// Required checks only that the element is present, so an empty list still passes.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<SaleShipmentLine> ShipmentLines { get; set; }

        #endregion
    }
}
