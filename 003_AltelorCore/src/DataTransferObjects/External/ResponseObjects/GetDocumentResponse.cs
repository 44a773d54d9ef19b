/*
 * Returns a document as raw bytes, which the serializer writes as base64.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetDocumentResponse
	{
		[DataMember]
		public byte[] Document { get; set; }
	}
}
