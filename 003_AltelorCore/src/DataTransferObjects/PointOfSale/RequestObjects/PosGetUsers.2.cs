/*
 * Requests users for the site named by SiteID, with the till's request header and a LastUpdated
 * DateTime.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosGetUsers
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }

		[DataMember]
		public string SiteID { get; set; }
	}
}
