/*
 * Response wrapping a single Statement object as its only data member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetStatementResponse
	{
		[DataMember]
		public Statement Statement { get; set; }
	}
}
