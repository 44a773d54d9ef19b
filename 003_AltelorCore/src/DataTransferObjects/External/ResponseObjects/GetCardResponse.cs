/*
 * Data contract response wrapping a single Card as its only data member.
 */
using Altelor.Core.DataTransferObjects.General;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External.ResponseObjects
{
    [DataContract]
    public class GetCardResponse
    {
        [DataMember]
        public Card Card { get; set; }
    }
}
