/*
 * Asks for stocktakes with the header and LastUpdated. AppGetStocktakesResponse answers with one
 * list.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.App.RequestObjects
{
    /// <summary>
    /// Request for the service App/GetStocktakes
    /// </summary>
    [DataContract]
    public class AppGetStocktakes
    {
        [DataMember]
        public AppRequestHeader RequestHeader { get; set; }

        [DataMember]
        public DateTime LastUpdated { get; set; }
    }
}
