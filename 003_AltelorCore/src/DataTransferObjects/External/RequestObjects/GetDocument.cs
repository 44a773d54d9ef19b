/*
 * Request for a document identified by an external transaction number held as a string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetDocument
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }
		[DataMember]
		public string ExternalTransactionNumber { get; set; }
	}
}
