/*
 * Holds one tender's Value beside its CountedValue for a shift, with a flag for auto-populated
 * lines. Shift keeps these in its Lines list.
 */
using System.Runtime.Serialization;
using System;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
	[Serializable]
	[DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/ShiftLine")]
    public class ShiftLine
	{
        [DataMember]
        public Tender Tender { get; set; }

		[DataMember]
		public decimal Value { get; set; }

		[DataMember]
		public decimal CountedValue { get; set; }

		[DataMember]
		public bool AutoPopulated { get; set; }
	}
}
