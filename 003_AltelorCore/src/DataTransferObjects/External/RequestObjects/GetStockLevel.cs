/*
 * Stock level request naming one product and one site, both by string ID.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetStockLevel
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }
		[DataMember]
		public string ProductID { get; set; }
		[DataMember]
		public string SiteID { get; set; }
	}
}
