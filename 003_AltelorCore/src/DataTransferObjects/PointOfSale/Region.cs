/*
 * Names a region with a single Oid key and a deleted flag. Site embeds a whole Region record
 * rather than a region oid.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/Region")]
    public class Region : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
