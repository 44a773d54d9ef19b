/*
 * One contract line, keyed by ProductID or CategoryName, with a type and value as strings and
 * minimum and maximum bounds for quantity and value as decimals.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{
    [Serializable]
    public class ContractLine
    {
        public ContractLine() { }

        [DataMember]
        public string ProductID { get; set; }
        
        [DataMember]
        public string CategoryName { get; set; }
        
        [DataMember]
        public string Type { get; set; }
        
        [DataMember]
        public string Value { get; set; }
        
        [DataMember]
        public decimal MinimumQuantity { get; set; }
        
        [DataMember]
        public decimal MaximumQuantity { get; set; }
        
        [DataMember]
        public decimal MinimumValue { get; set; }
        
        [DataMember]
        public decimal MaximumValue { get; set; }
        
        /// <summary>
        /// Nullable, unlike the bounds above, so null means no calculated value is carried and
        /// stays distinct from a value of 0. The ExTax twin below works the same way.
        /// </summary>
        [DataMember]
        public decimal? CalculatedValue { get; set; }
        
        [DataMember]
        public decimal? CalculatedValueExTax { get; set; }
    }
}
