/*
 * Data contract a till sends to request products: the till's request header and a LastUpdated
 * DateTime value.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetProducts
	{
		[DataMember]
		public DateTime LastUpdated { get; set; }
	}
}
