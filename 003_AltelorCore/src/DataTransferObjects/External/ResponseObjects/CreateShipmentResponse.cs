/*
 * Shipment response with an unsigned transaction number, which cannot be negative, and an OnHold
 * flag.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CreateShipmentResponse
	{
		[DataMember]
		public uint TransactionNumber { get; set; }
		[DataMember]
		public bool OnHold { get; set; }
	}
}
