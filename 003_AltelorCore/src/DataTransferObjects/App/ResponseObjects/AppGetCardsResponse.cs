/*
 * Returns the cards changed since the request's LastUpdated as one list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Altelor.Core.DataTransferObjects.App.ResponseObjects
{
    [DataContract]
    public class AppGetCardsResponse
    {
        [DataMember]
        public List<Card> Cards { get; set; }
    }
}
