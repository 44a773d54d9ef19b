/*
 * Records one transaction entry within a shift: date, tender, transaction type and number,
 * reference, tax and value including tax, a reference-only flag and a ShiftDetailAction. Shift
 * keeps these in its Details list, and the record has no key of its own.
 */
using System.Runtime.Serialization;
using System;
using Altelor.Core.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
	[Serializable]
	[DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/ShiftDetail")]
	public class ShiftDetail
	{
		[DataMember]
		public DateTime Date { get; set; }
        [DataMember]
        public Tender Tender { get; set; }
        [DataMember]
        public TransactionType TransactionType { get; set; }
        [DataMember]
        public uint TransactionNumber { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public decimal TaxValue { get; set; }
        [DataMember]
        public decimal ValueIncTax { get; set; }
        [DataMember]
		public bool ReferenceOnly { get; set; }
        [DataMember]
        public ShiftDetailAction ShiftDetailAction { get; set; }
	}
}
