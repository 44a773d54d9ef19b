/*
 * Asks for cards, passing the header and a LastUpdated timestamp that defaults to
 * DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
	/// <summary>
	/// Request for the service App/GetCards
	/// </summary>
	[DataContract]
	public class AppGetCards
	{
		[DataMember]
		public AppRequestHeader RequestHeader { get; set; }

		[DataMember]
		public DateTime LastUpdated { get; set; }
	}
}
