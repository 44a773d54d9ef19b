/*
 * Posts a new Sale completed at a till, carried together with that till's request header in one
 * message.
 */
using System.Runtime.Serialization;

namespace Altelor.Core.DataTransferObjects.PointOfSale.RequestObjects
{
    [DataContract]
    public class PosNewSale
    {
        [DataMember]
        public PointOfSaleRequestHeader PointOfSaleRequestHeader { get; set; }

        [DataMember]
        public Sale Sale { get; set; }
    }
}
