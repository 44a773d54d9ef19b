/*
 * Request carrying a Card and a WorkstationID string alongside the common RequestHeader.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class CreateUpdateCard
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }
		
		[DataMember]
		public Card Card { get; set; }

		[DataMember]
		public string WorkstationID { get; set; }
	}
}
