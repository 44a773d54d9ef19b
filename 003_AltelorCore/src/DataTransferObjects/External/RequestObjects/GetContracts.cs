/*
 * Contract query with a free-text Query, string sort property and direction, and two price flags.
 */
using System.Runtime.Serialization;
using Altelor.Core.Portable.Enumerations;

namespace Altelor.Core.DataTransferObjects.External.RequestObjects
{
	[DataContract]
	public class GetContracts
	{
		[DataMember]
		public RequestHeader RequestHeader { get; set; }

		[DataMember]
		public string Query { get; set; }

		/// <summary>
		/// CalculatePrices and CalculatePricesExTax are separate flags, and each is false when
		/// omitted.
		/// </summary>
		[DataMember]
		public bool CalculatePrices { get; set; }

		[DataMember]
		public bool CalculatePricesExTax { get; set; }

		[DataMember]
		public string SortProperty { get; set; }

		[DataMember]
		public string SortDirection { get; set; }
	}
}
