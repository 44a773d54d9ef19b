/*
 * One component of a product kit: product ID, name and unit strings, a whole-number quantity and a
 * decimal SOH.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [DataContract]
    [Serializable]
    public class ProductKitItem 
    {
        [DataMember]
        public String ProductID { get; set; }
        
        [DataMember]
        public String Name { get; set; }
        
        [DataMember]
        public String Unit { get; set; }
        
        [DataMember]
        public Int32 Qty { get; set; }
        
        [DataMember]
        public decimal SOH { get; set; }
    }
}
