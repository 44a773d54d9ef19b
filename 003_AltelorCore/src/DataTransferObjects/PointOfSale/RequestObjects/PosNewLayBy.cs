/*
 * Posts a new LayBy created at a till, carried together with that till's request header in one
 * message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosNewLayBy
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public LayBy LayBy { get; set; }
    }
}
