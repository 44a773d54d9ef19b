/*
 * A postal or delivery address held in a Card's Addresses list, with up to four street lines,
 * suburb, state, post code, an Oid and a WebID.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
	[DataContract]
	public class Address
	{
		[DataMember]
		public int Oid { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Street1 { get; set; }

		[DataMember]
		public string Street2 { get; set; }

		[DataMember]
		public string Street3 { get; set; }

		[DataMember]
		public string Street4 { get; set; }

		[DataMember]
		public string Suburb { get; set; }

		[DataMember]
		public string State { get; set; }

		[DataMember]
		public string PostCode { get; set; }

		/// <summary>
		/// IsPostal and IsDelivery are independent flags, so one address can be both, or neither.
		/// </summary>
		[DataMember]
		public bool IsPostal { get; set; }

		[DataMember]
		public bool IsDelivery { get; set; }

		[DataMember]
		public string WebID { get; set; }

		[DataMember]
		public bool Archived { get; set; }
	}
}
