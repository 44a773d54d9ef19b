/*
 * Returns the territories to the app as one serialisable list, in reply to AppGetTerritories.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetTerritoriesResponse
    {
        [DataMember]
        public List<Territory> Territories { get; set; }
    }
}
