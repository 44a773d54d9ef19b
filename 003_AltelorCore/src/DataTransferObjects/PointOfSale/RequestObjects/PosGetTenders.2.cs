/*
 * Data contract a till sends to request tenders: the till's request header and a LastUpdated
 * DateTime value.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosGetTenders
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }
	}
}
