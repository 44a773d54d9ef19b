/*
 * A tax code, keyed by a single Oid, with its rate in Value. It serves pricing as an ITaxCode.
 */
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://pointofsale.example/PointOfSale/Models/TaxCode")]
    public class TaxCode : IKeyObject, ITaxCode
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
