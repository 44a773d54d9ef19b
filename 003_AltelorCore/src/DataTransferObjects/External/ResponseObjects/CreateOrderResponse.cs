/*
 * Response pairing an unsigned transaction number with an OnHold flag, both serialized data
 * members.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CreateOrderResponse
	{
		[DataMember]
		public uint TransactionNumber { get; set; }
		[DataMember]
		public bool OnHold { get; set; }
	}
}
