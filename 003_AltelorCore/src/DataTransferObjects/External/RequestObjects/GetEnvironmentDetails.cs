/*
 * Unlike the other requests, this one carries no RequestHeader, only a LogDays integer.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetEnvironmentDetails
	{
		[DataMember]
		public int LogDays { get; set; }
	}
}
