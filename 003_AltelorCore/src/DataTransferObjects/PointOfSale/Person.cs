/*
 * Holds a person's name and contact details with a marketing opt-out flag, keyed by the
 * workstation and server composite key.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/Person")]
    public class Person : ICompositeKey
    {
        /// <summary>
        /// The keys are -1 only when this constructor runs. DataContractSerializer skips
        /// constructors, so deserialized instances take their key values only from the data.
        /// </summary>
        public Person()
        {
            // -1 is used to indicate this object has not been added to the server
            ServerOid = -1;
            ClientRecordOid = -1;
            WorkstationOid = -1;
        }

        [DataMember]
        public int ServerOid { get; set; }
        [DataMember]
        public int WorkstationOid { get; set; }
        [DataMember]
        public int ClientRecordOid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Phone { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public bool MarketingOptOut { get; set; }
    }
}
