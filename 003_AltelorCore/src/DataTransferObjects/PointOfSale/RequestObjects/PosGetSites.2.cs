/*
 * Requests sites using the till header, a LastUpdated DateTime and a SiteID string, which is null
 * when not set.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosGetSites
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }

		[DataMember]
		public string SiteID { get; set; }
	}
}
