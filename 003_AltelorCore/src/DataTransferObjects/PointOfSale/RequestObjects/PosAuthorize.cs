/*
 * Repeats SiteID, WorkstationID and WorkstationKey beside the header's own copies. The two sets
 * serialize independently, and nothing here keeps them equal.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosAuthorize
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

    [DataMember]
    public string SiteID { get; set; }

    [DataMember]
    public string WorkstationID { get; set; }

    [DataMember]
    public string WorkstationKey { get; set; }
	}
}
