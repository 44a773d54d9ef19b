/*
 * Response wrapping a list of Contract objects as its only serialized data member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetContractsResponse
	{
		[DataMember]
		public List<Contract> Contracts { get; set; }
	}
}
