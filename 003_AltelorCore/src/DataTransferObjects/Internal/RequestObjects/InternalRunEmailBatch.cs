/*
 * Internal request to run the email batch whose int Oid is given, with the internal header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
	[DataContract]
	public class InternalRunEmailBatch
	{
		[DataMember]
		public InternalRequestHeader InternalRequestHeader { get; set; }

		[DataMember]
		public int Oid { get; set; }
	}
}
