/*
 * Asks the server to validate authorization using only the till's request header, with no other
 * members.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	[DataContract]
	public class PosValidateAuthorization
	{
		[DataMember]
		public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }        
	}
}
