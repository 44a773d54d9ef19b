/*
 * Request for a statement identified by a CardID string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetStatement
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }
		[DataMember]
		public string CardID { get; set; }
	}
}
