/*
 * Requests sale orders with the till header and a LastUpdated time.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetSaleOrders
	{
        /// <summary>
        /// CompositeKey values of the sale orders still outstanding on the till; the list stays
        /// null until assigned.
        /// </summary>
        [DataMember]
        public List<CompositeKey> OutstandingKeys { get; set; }
	}
}
