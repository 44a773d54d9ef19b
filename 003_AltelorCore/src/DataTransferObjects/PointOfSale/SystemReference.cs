/*
 * One system setting, keyed by a single Oid: its type name, its code (see
 * Constants.SystemReferenceCodes) and its value.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/SystemReference")]
    public class SystemReference : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string SystemTypeName { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
