/*
 * Response holding one unsigned transaction number as its only serialized member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CaseCaseResponse
	{
		[DataMember]
		public uint TransactionNumber { get; set; }
	}
}
