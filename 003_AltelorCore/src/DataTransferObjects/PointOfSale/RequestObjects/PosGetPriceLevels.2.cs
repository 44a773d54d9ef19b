/*
 * Data contract a till sends to request price levels, made of its request header and a LastUpdated
 * DateTime.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosGetPriceLevels
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }
	}
}
