/*
 * Describes one extra identifier for a product: the identifier text, its ProductIDType, a unit
 * quantity stored with it, and the identifier's own Oid.
 */
using Altelor.Core.Enumerations;
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    /// <summary>
    /// Represents an alternative way of identifying a product most commonly EAN (barcode), SKU or PLU
    /// </summary>
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/AlternateProductID"), Serializable]
    public class AlternateProductID
    {
        #region Properties

        [DataMember]
        public int Oid { get; set; }
        /// <summary>
        /// The alternate ID string
        /// </summary>
        [DataMember]
        public string ID { get; set; } = default;
        /// <summary>
        /// ProductUnitQuantity is a decimal kept alongside the ID without any checks, and it
        /// defaults to 0 on a new instance or when the payload omits it.
        /// </summary>
        [DataMember]
        public decimal ProductUnitQuantity { get; set; }

        /// <summary>
        /// The type of ID (ean or sku)
        /// </summary>
        [DataMember]
        public ProductIDType ProductIDType { get; set; } = new ProductIDType();

        #endregion
    }
}
