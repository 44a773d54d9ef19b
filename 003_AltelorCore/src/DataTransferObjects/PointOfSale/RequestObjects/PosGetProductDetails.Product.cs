/*
 * Requests details of the product with the given Oid, plus a flag, false unless set, for including
 * its movement history.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetProductDetails
	{
		[DataMember]
		public int Oid { get; set; }

		[DataMember]
		public bool IncludeProductMovementHistory { get; set; }
	}
}
