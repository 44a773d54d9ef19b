/*
 * Data contract response with a data string and a Message string, both serialized.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.ResponseObjects
{
    [DataContract]
    public class InternalGetDataResponse
    {
        [DataMember]
        public string data { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
