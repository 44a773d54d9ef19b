/*
 * Serializable request header types, each holding an environment that defaults to Test and user
 * credentials; InternalRequestHeader also identifies the workstation.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core
{
    [DataContract(Namespace = "http://altelor.com.au/Models/InternalRequestHeader")]
    public class InternalRequestHeader
    {
        public InternalRequestHeader()
        {
            this.Environment = AltelorEnvironment.Test;
        }

        /// <summary>
        /// Under DataContractSerializer, members without an Order are written before ordered ones,
        /// so Password and WorkstationID come first, then Environment, UserName and
        /// WorkstationType; IsRequired members must be present when reading.
        /// </summary>
        [DataMember(IsRequired = true, Order = 1)]
        public AltelorEnvironment Environment { get; set; }

        [DataMember(IsRequired = true, Order = 2)]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string WorkstationID { get; set; }

        [DataMember(IsRequired = true, Order = 5)]
        public Enumerations.WorkstationType WorkstationType { get; set; }
    }

    [Serializable]
    public class RequestHeader
    {
        public RequestHeader()
        {
            this.Environment = AltelorEnvironment.Test;
        }

        [DataMember(IsRequired = true, Order = 1)]
        public AltelorEnvironment Environment { get; set; }

        [DataMember(IsRequired = true, Order = 2)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public string Password { get; set; }
    }
}
