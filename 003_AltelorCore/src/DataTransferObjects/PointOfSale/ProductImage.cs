/*
 * Carries one product image as raw bytes keyed by Oid. The image format is not fixed by this type.
 */
using System;
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale
{
    [Serializable]
    [DataContract(Namespace = "http://altelor.com.au/PointOSale/Models/ProductImage")]
    public class ProductImage
    {
        [DataMember]
        public int Oid { get; set; }
        [DataMember]
        public byte[] Bytes { get; set; }
    }
}
