/*
 * Response listing SaleOrder objects with an unsigned OrderCount, which nothing here keeps equal
 * to the list length.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetOrdersResponse
	{
		[DataMember]
		public uint OrderCount { get; set; }

		[DataMember]
		public List<SaleOrder> Orders { get; set; }
	}
}
