/*
 * Response listing Machine objects with an unsigned MachineCount held separately from the list's
 * own length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetMachinesResponse
	{
		[DataMember]
		public List<Machine> Machines { get; set; }

		[DataMember]
		public uint MachineCount { get; set; }
	}
}
