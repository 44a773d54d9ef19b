/*
 * Describes a price level with its calculation method and links to other price levels, keyed by a
 * single Oid.
 */
using Altelor.Core.Enumerations;
using Altelor.Core.Interface;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOfSale/Models/PriceLevel")]
    public class PriceLevel : IKeyObject
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public CalculationMethod CalculationMethod { get; set; }
        /// <summary>
        /// Both links point to other PriceLevel objects. A chain that loops back forms a cycle the
        /// serializer rejects unless it preserves object references.
        /// </summary>
        [DataMember]
        public PriceLevel NextPriceLevel { get; set; }
        [DataMember]
        public PriceLevel DiscountForPriceLevel { get; set; }
        [DataMember]
        public bool Default { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
