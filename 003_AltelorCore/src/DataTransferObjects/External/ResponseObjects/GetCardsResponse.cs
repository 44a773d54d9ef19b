/*
 * Response wrapping a list of Card objects, which is null if the member is omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetCardsResponse
    {
        [DataMember]
        public List<Card> Cards { get; set; }
    }
}
