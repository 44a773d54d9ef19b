/*
 * Response wrapping a single StockLevel object as its only data member.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetStockLevelResponse
	{
		[DataMember]
		public StockLevel StockLevel { get; set; }
	}
}
