/*
 * Response wrapping a list of GiftRegistry objects as its single serialized data member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class GetGiftRegistriesResponse
	{
		[DataMember]
		public List<GiftRegistry> GiftRegistries { get; set; }
	}
}
