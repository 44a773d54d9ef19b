/*
 * A suburb with its state and post code, keyed by the Oid that Address.SuburbOid refers to.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Suburb")]
    public class Suburb : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
