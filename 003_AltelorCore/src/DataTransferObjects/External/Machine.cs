/*
 * Describes a service machine: its identity and status, product, customer and charge-to cards,
 * address and contract details, its meters and custom field values, and who last updated it.
 * Status uses the MachineStatus enumeration, so values of that enum travel with the machine.
 * Meters and CustomFieldValues are nested lists that stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class Machine
    {
        [DataMember]
        public int Oid { get; set; }

        [DataMember]
        public string MachineID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public MachineStatus Status { get; set; }

        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string CustomerCardID { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string CustomerReference { get; set; }

        [DataMember]
        public string ActiveContract { get; set; }

        [DataMember]
        public string ContactPerson { get; set; }

        [DataMember]
        public string MarketSegment { get; set; }

        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Territory { get; set; }

        /// <summary>
        /// There are two separate charge-to card IDs. MeterChargeToCardID is a field of its own,
        /// and nothing here fills it from ChargeToCardID.
        /// </summary>
        [DataMember]
        public string ChargeToCardID { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public string MeterChargeToCardID { get; set; }

        [DataMember]
        public string CountCycle { get; set; }

        [DataMember]
        public List<Meter> Meters { get; set; }

        [DataMember]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        /// <summary>
        /// Not nullable, unlike Product.LastUpdated, so an unset value reads DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastUpdated { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }
    }
}
