/*
 * Asks the server to reset the workstation named by the WorkstationID string, sent with the till's
 * request header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosResetWorkstation
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public string WorkstationID { get; set; }
	}
}
