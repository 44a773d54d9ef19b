/*
 * Starts a stocktake at the site named by SiteID, with a chosen StocktakeMode and a StartDate.
 */
using System;

using System.Runtime.Serialization;

using Altelor.Core.Enumerations;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosStartStocktake
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public string SiteID { get; set; }

        [DataMember]
        public StocktakeMode StocktakeMode { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value goes out as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
