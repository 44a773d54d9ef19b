/*
 * Requests the image of a single product, picked out by its int Oid, with the till's header.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetProductImage
	{
		[DataMember]
		public int Oid { get; set; }
	}
}
