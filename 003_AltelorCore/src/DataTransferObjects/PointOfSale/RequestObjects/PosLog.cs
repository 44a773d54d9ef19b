/*
 * Sends one WorkstationLog entry from a till to the server, wrapped with the till's request
 * header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosLog
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public WorkstationLog WorkstationLog { get; set; }
	}
}
