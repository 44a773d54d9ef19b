/*
 * A contact person with phone, mobile, fax, email, a web ID and password, status flags and a
 * nested Card. Unlike its sibling types it is marked DataContract rather than Serializable, so
 * only members with DataMember are serialized, and every property here has one.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Altelor.Core.DataTransferObjects.External
{
	[DataContract]
	public class Person
	{
		[DataMember]
		public int Oid { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string JobDescription { get; set; }

		[DataMember]
		public string Phone { get; set; }

		[DataMember]
		public string Mobile { get; set; }

		[DataMember]
		public string Fax { get; set; }

		[DataMember]
		public string EmailAddress { get; set; }

        [DataMember]
        public string WebID { get; set; }

        [DataMember]
        public string WebPassword { get; set; }

		[DataMember]
		public bool IsPrimaryContact { get; set; }

		[DataMember]
		public bool Archived { get; set; }

        [DataMember]
        public bool MarketingOptOut { get; set; }
        
        [DataMember]
		public Card Card { get; set; }
	}
}
