/*
 * Requests purchase orders with the till header and a LastUpdated time.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
	public partial class PosGetPurchaseOrders
	{
        /// <summary>
        /// The CompositeKey of each item the till already holds; null unless the sender assigns it,
        /// and null and empty serialize differently.
        /// </summary>
        [DataMember]
        public List<CompositeKey> ExistingItems { get; set; }
	}
}
