/*
 * Requests sites using the till header, a LastUpdated DateTime and a SiteID string, which is null
 * when not set.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetSites
	{
		[DataMember]
		public string SiteID { get; set; }
	}
}
