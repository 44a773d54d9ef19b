/*
 * Data contract a till sends to request periods: its request header plus a LastUpdated DateTime.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosGetPeriods
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }
	}
}
