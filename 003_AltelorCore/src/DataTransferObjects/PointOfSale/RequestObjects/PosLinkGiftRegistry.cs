/*
 * Carries a whole Sale with the till's request header, for linking that sale to a gift registry.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosLinkGiftRegistry
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public Sale Sale { get; set; }
    }
}
