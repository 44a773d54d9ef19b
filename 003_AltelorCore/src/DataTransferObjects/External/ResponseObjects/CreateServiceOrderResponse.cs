/*
 * Same number-and-OnHold shape as the order response; an absent OnHold member deserializes as
 * false.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CreateServiceOrderResponse
	{
		[DataMember]
		public uint TransactionNumber { get; set; }
		[DataMember]
		public bool OnHold { get; set; }
	}
}
