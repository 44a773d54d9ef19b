/*
 * One back-ordered product line of a sale order, carrying the ordered, back-ordered and allocated
 * quantities in the unit named by ProductUnitCode, along with the ex-tax unit price and the
 * per-unit tax.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.External
{   
    [Serializable]
    public class SaleBackOrderLine
    {        
        [DataMember]
        public string ProductID { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        /// <summary>
        /// This is a uint, so an order number above 4,294,967,295 cannot be carried here, though
        /// SaleOrder holds its number as a ulong.
        /// </summary>
        [DataMember]
        public uint OrderNumber { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string CustomerOrder { get; set; }

        [DataMember]
        public decimal UnitQuantityOrdered { get; set; }        
        
        [DataMember]
        public decimal UnitQuantityBackOrdered { get; set; }        
        
        [DataMember]
        public decimal UnitQuantityAllocated { get; set; }

        [DataMember]
        public string ProductUnitCode { get; set; }                
        
        [DataMember]
        public decimal UnitPriceExTax { get; set; }        
        
        [DataMember]
        public string TaxCode { get; set; }        
        
        [DataMember]
        public decimal UnitTax { get; set; }

        /// <summary>
        /// Nullable, unlike Date, so a missing value stays null instead of reading as a real date.
        /// </summary>
        [DataMember]
        public DateTime? DateDate { get; set; }
    }
}
