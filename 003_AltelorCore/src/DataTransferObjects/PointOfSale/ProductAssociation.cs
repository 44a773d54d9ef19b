/*
 * Links two products under an AssociationType, with stock on hand, a default sell price, and the
 * free-product quantities and cap.
 */
using Altelor.Core.Enumerations;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Name = "ProductAssociation", Namespace = "http://altelor.com.au/PointOSale/Models/ProductAssociation")]
    public class ProductAssociation
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public Product ProductAssociatedFrom { get; set; }
        [DataMember]
        public Product ProductAssociatedTo { get; set; }
        [DataMember]
        public decimal QuantityOnHand { get; set; }
        [DataMember]
        public decimal DefaultSellPrice { get; set; }
        [DataMember]
        public AssociationType AssociationType { get; set; }
        [DataMember]
        public decimal QuantityForFreeProduct { get; set; }
        [DataMember]
        public decimal QuantityOfFreeProducts { get; set; }
        [DataMember]
        public decimal FreeProductCap { get; set; }
    }
}
