/*
 * Batch response mapping each unsigned transaction number to a flag; a dictionary cannot hold one
 * number twice.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
	[DataContract]
	public class CreateOrdersResponse
	{
		[DataMember]
		public IDictionary<uint, bool> TransactionResults { get; set; }
	}
}
