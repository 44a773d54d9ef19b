/*
 * Response with a single Success flag, which is false when the member is absent.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CreateUpdateCardResponse
	{
		[DataMember]
		public bool Success { get; set; }
	}
}
