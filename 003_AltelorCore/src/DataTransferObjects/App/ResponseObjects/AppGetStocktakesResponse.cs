/*
 * Returns the stocktakes as one serialisable list, in reply to AppGetStocktakes.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetStocktakesResponse
    {
        [DataMember]
        public List<Stocktake> Stocktakes { get; set; }
    }
}
