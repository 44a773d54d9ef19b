/*
 * Pairs a product unit code with a decimal quantity; an absent quantity reads as zero.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{    
    [Serializable]
    public class ProductUnit
    {        
        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public decimal Quantity { get; set; }
    }
}
