/*
 * Requests stock adjustments for the site named by SiteID, with a LastUpdated time and the till's
 * header.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    public partial class PosGetStockAdjustments
    {
        [DataMember]
        public string SiteID { get; set; }

        /// <summary>
        /// CompositeKey of each adjustment the till already has; null unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<CompositeKey> ExistingItems { get; set; }
    }
}
