/*
 * An extra identifier string for a product, with the name of its ID type and the ProductUnit it
 * applies to.
 */
using System;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
	[Serializable]
	public class AlternateProductID
	{
		[DataMember]
		public string ID { get; set; }

		[DataMember]
		public string ProductIDType { get; set; }

		[DataMember]
		public ProductUnit ProductUnit { get; set; }
	}
}
