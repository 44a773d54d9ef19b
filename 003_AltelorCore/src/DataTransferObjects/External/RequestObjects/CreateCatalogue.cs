/*
 * Request pairing the common RequestHeader with the Catalogue object to be created.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class CreateCatalogue
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }

		[DataMember]
		public Catalogue Catalogue { get; set; }
	}
}
