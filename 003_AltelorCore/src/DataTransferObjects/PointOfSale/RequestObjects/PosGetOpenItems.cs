/*
 * Point-of-sale request for a customer's open items, identifying the card both by Oid and by ID
 * string.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosGetOpenItems
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public int CardOid { get; set; }

        [DataMember]
        public string CardID { get; set; }
    }
}
