/*
 * A card type code, keyed by a single Oid, that a contract can apply to.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/CardType")]
    public class CardType : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
