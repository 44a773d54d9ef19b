/*
 * Requests users for the site named by SiteID, with the till's request header and a LastUpdated
 * DateTime.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetUsers
	{
		[DataMember]
		public string SiteID { get; set; }
	}
}
