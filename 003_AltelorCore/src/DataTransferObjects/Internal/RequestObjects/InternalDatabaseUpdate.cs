/*
 * Data contract with an internal request header and a ReleaseChannel string, both serialized as
 * data members.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.Internal.RequestObjects
{
    [DataContract]
    public class InternalDatabaseUpdate
    {
        [DataMember]
        public InternalRequestHeader InternalRequestHeader { get; set; }
        [DataMember]
        public string ReleaseChannel { get; set; }
    }
}
