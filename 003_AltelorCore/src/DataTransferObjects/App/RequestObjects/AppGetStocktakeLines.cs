/*
 * Asks for stocktake lines with only the header and LastUpdated, carrying no stocktake key.
 * AppGetStocktakeLinesResponse answers with one list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetStocktakeLines
    /// </summary>
    [DataContract]
    public class AppGetStocktakeLines
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
