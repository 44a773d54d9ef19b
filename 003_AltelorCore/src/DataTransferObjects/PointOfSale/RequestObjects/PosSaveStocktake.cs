/*
 * Saves a Stocktake counted at a till, carried together with the till's request header in one
 * message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosSaveStocktake
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

		[DataMember]
		public Stocktake Stocktake { get; set; }
	}
}
