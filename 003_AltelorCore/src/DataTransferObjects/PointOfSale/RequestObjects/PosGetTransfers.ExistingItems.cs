/*
 * Requests transfers with the till header and a LastUpdated time.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    public partial class PosGetTransfers
    {
        /// <summary>
        /// Holds whole Transfer objects rather than CompositeKey values, unlike the other download
        /// requests, so the message grows with every transfer listed.
        /// </summary>
        [DataMember]
        public List<Transfer> ExistingItems { get; set; }
    }
}
