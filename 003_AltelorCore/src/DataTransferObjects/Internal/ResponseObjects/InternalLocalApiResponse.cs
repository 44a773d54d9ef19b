/*
 * Reply from the local API: a message, a nullable success flag where null means not set, and a
 * card ID.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.ResponseObjects
{
    [DataContract]
    public class InternalLocalApiResponse
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool? Success { get; set; }

        [DataMember]
        public string CardID { get; set; }
    }
}
