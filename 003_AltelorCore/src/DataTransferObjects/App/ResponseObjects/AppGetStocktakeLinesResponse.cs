/*
 * Returns stocktake lines to the app as one list, in reply to AppGetStocktakeLines.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetStocktakeLinesResponse
    {
        [DataMember]
        public List<StocktakeLine> StocktakeLines { get; set; }
    }
}
