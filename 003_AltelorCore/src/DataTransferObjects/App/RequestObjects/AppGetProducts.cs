/*
 * Asks for products since LastUpdated, in pages set by Offset and Limit. Both are plain ints, so
 * they are 0 when the caller leaves them unset.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
	/// <summary>
	/// Request for the service App/GetProducts
	/// </summary>
	[DataContract]
	public class AppGetProducts
	{
		[DataMember]
		public AppRequestHeader RequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }

		[DataMember]
		public int Offset { get; set; }

		[DataMember]
		public int Limit { get; set; }
	}
}
